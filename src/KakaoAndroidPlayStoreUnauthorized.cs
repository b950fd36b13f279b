/// <summary>
/// The Play Store service of a Kakao build before the player logs in with Kakao: it offers that
/// login.
/// </summary>
public class KakaoAndroidPlayStoreUnauthorized : AndroidPlayStore
{
	public override bool CanLoginWithKakao()
	{
		return true;
	}

	public override string GetPartnerName()
	{
		return "kakao";
	}
}
