/*
 * Builds the request that reports a referring uid to the "integration/referral" endpoint and
 * converts it to and from JSON. ReportRefererRequest wraps it through Server and posts it with an
 * empty callback, so the response goes unused.
 */
using Boomlagoon.JSON;
using UnityEngine;




public class ReferralRequest : AbstractRequest {

	public string uid;

	public ReferralRequest() {
	}

	public ReferralRequest(string uid) {
		this.uid = uid;
	}

	public static ReferralRequest Deserialize(string s) {
		return DeserializeJson(JsonObject.Parse(s));
	}

	public static ReferralRequest DeserializeJson(JsonObject source) {
		// A null source gives a null request, not an empty one.
		if (source == null) {
			return null;
		}

		return new ReferralRequest {
			uid = source.GetString("uid")
		};
	}

	public override string Serialize() {
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson() {
		JsonObject result = new JsonObject();
		result.Add("_t", "ReferralRequest");
		// A null uid leaves the key out, so only the "_t" type tag is sent.
		if (uid != null) result.Add("uid", uid);

		return result;
	}

    
	public override string url {
		get {
			return "integration/referral";
        }
	}

    public static AbstractRequest ReportReferer(string uid)
    {
        ReferralRequest referralRequest = new ReferralRequest(uid);
        return Server.WrapRequest(referralRequest);
    }

    public static void ReportRefererRequest(string referer)
    {
        Server.SendPostRequest(ReportReferer(referer), request =>
        {

        });
    }

}
