/// <summary>
/// The partner (store and sign-in platform) the build is made for, from Settings.json.
/// </summary>
public static class PartnerSetup
{
	public static PartnerKind partner = GlobalSetup.Read<PartnerKind>("partner");
}
