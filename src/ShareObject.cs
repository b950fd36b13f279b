/// <summary>
/// What a share (stream publish) is about.
/// </summary>
public class ShareObject
{
	public ShareActionTypes type;

	public ShareObject(ShareActionTypes type)
	{
		this.type = type;
	}
}
