/// <summary>
/// The build's store and sign-in partner, read into PartnerSetup.partner from the "partner"
/// setting.
/// </summary>
public enum PartnerKind
{
	Cheats,
	Nopay,
	PlaystoreAndroid,
	Xiaomi,
	KakaoUnauthorized,
	Kakao,
	Ok,
	OkAndroid
}
