/*
 * Identifies the player by this device's unique identifier.
 */
using UnityEngine;

public class AndroidPlayStoreLegacy : UnibillPurchaseService {
    public override AuthRequest GetAuthRequest()
    {
        return new DeviceAuthRequest(SystemInfo.deviceUniqueIdentifier, "ANDROID");
    }
}
