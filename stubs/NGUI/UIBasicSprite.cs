// Stand-in for NGUI's UIBasicSprite: the base of sprite-like widgets; keeps how the sprite is drawn.
public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Filled
	}

	public enum AdvancedType
	{
		Sliced
	}

	public Type type = Type.Simple;

	public AdvancedType centerType = AdvancedType.Sliced;
}
