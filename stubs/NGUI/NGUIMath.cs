// Stand-in for NGUI's NGUIMath: turns a pivot into its relative offset (0..1 on each axis) and back.
using UnityEngine;

public static class NGUIMath
{
	// Pivots run row by row from the top left: column gives x 0, 0.5, 1; row gives y 1, 0.5, 0.
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		int index = (int)pv;
		return new Vector2((index % 3) * 0.5f, 1f - (index / 3) * 0.5f);
	}

	// The pivot whose offset is nearest on each axis.
	public static UIWidget.Pivot GetPivot(Vector2 offset)
	{
		int column = NGUIMath.Third(offset.x);
		int row = 2 - NGUIMath.Third(offset.y);
		return (UIWidget.Pivot)(row * 3 + column);
	}

	private static int Third(float v)
	{
		if (v < 0.25f)
		{
			return 0;
		}
		return (v > 0.75f) ? 2 : 1;
	}
}
