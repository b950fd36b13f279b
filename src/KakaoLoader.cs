/// <summary>
/// Starts the Kakao SDK with the build's app keys and asks it to log in; its answer comes back as
/// the OnLogin or OnFailed message on the payment service's object.
/// </summary>
public static class KakaoLoader
{
	public static void Init()
	{
		KakaoPaymentService.CallSdkApi("init", The.config.kakaoAppId, The.config.kakaoSecret, The.paymentService.gameObject.name);
		KakaoPaymentService.CallSdkApi("login");
	}
}
