// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas; draws nothing.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;

	public string spriteName;

	public bool autoResizeBoxCollider;

	public UISpriteData GetAtlasSprite()
	{
		return (this.atlas != null) ? this.atlas.GetSprite(this.spriteName) : null;
	}

	// Simple and filled sprites take the size of their atlas sprite.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sprite = this.GetAtlasSprite();
		if (sprite != null && (this.type == UIBasicSprite.Type.Simple || this.type == UIBasicSprite.Type.Filled))
		{
			this.width = sprite.width;
			this.height = sprite.height;
		}
	}
}
