/*
 * Picks and attaches the payment service component for PartnerSetup.partner. An existing
 * AbstractPaymentService is returned as it is unless replace is true. In that case the old one is
 * destroyed and a new component is added.
 */
using UnityEngine;

public class PaymentSystemFactory
{
	public static AbstractPaymentService CreatePaymentService(GameObject gameObject, string uid, bool replace = false)
	{
        AbstractPaymentService service = gameObject.GetComponent<AbstractPaymentService>();
		if (service != null && !replace)
		{
            Debug.Log("Already has payment service: " + service.GetType());
			return service;
		}
		if (service != null)
		{
			// Unity defers Destroy until the end of the frame, so the old and new components
			// briefly exist together.
			Object.Destroy(service);
		}
        Debug.Log("Current partner: " + PartnerSetup.partner);
		switch (PartnerSetup.partner)
		{
			case PartnerKind.Cheats:
                                service = gameObject.AddComponent<CheatsPaymentService>();
				break;

			case PartnerKind.Nopay:
                                service = gameObject.AddComponent<NopayPaymentService>();
				break;

			case PartnerKind.PlaystoreAndroid:
                service = gameObject.AddComponent<AndroidPlayStore>();
				break;

			case PartnerKind.Xiaomi:
                service = gameObject.AddComponent<XiaomiPaymentService>();
				break;
            
            case PartnerKind.KakaoUnauthorized:
                service = gameObject.AddComponent<KakaoAndroidPlayStoreUnauthorized>();
				break;

            case PartnerKind.Kakao:
                service = gameObject.AddComponent<KakaoPaymentService>();
				break;

			default:
				// service keeps its earlier value here, so the result is null when the object had
				// no component.
				Debug.LogError("Cannot use " + PartnerSetup.partner + " in unknown target");
				break;
		}
        return service;
	}
}
