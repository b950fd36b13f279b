/// <summary>
/// Kinds of collected artifact; UnlockerRuby is the only one.
/// </summary>
public enum ArtifactKind
{
	UnlockerRuby
}
