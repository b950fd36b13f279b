/// <summary>
/// Target platform of a build.
/// </summary>
public enum BuildTargetGroupDaldeRio
{
	Unknown,
	Standalone,
	WebPlayer,
	Android,
	iOS
}
