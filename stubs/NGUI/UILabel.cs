// Stand-in for NGUI's UILabel: keeps its text and font size and draws nothing. DeformationStyle and the
// deformation fields are the game maker's own addition: a label passes them to GuiSettings.ApplyTextDeformation.
public class UILabel : UIWidget
{
	public enum DeformationStyle
	{
		None,
		Radial,
		RadialPlain,
		Wave,
		Sin,
		Vertical,
		Squeez,
		RandomRotate
	}

	public string text = string.Empty;

	public int fontSize = 16;

	public DeformationStyle deformationStyle;

	public float deformationValue;
}
