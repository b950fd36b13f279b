// Stand-in for NGUI's UIBasicSprite: the base of sprite-like widgets; keeps how the sprite is drawn.
public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
		Advanced
	}

	public enum AdvancedType
	{
		Invisible,
		Sliced,
		Tiled
	}

	public Type type = Type.Simple;

	public AdvancedType centerType = AdvancedType.Sliced;
}
