// Stand-in for NGUI's UIWidget: keeps pivot, size, depth and colour (alpha is the colour's a) and draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	public int width = 100;

	public int height = 100;

	public int depth;

	public Color color = Color.white;

	public override float alpha
	{
		get
		{
			return this.color.a;
		}
		set
		{
			Color c = this.color;
			c.a = value;
			this.color = c;
		}
	}

	// Snaps the local position to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = base.transform.localPosition;
		base.transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}
}
