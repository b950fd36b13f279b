/// <summary>
/// A quality level, with Fantastic as its only value.
/// </summary>
public enum Quality
{
	Fantastic
}
