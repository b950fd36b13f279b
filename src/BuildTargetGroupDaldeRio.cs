/// <summary>
/// Target platform of a build.
/// </summary>
public enum BuildTargetGroupDaldeRio
{
}
