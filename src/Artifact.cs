/// <summary>
/// A collected artifact; Serial is its key in Progress.Artifacts.
/// </summary>
public class Artifact
{
	public ArtifactKind ArtifactKind;

	public int Level;

	public int Serial;

	public Artifact()
	{
	}

	public Artifact(ArtifactKind artifactKind, int level, int serial)
	{
		this.ArtifactKind = artifactKind;
		this.Level = level;
		this.Serial = serial;
	}
}
