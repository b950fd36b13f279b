using UnityEngine;

/// <summary>
/// Gives the label on this object the style of a sample label.
/// </summary>
public class LabelFontStyle : MonoBehaviour
{
	public void SetSample(UILabel newSample)
	{
		UILabel label = base.GetComponent<UILabel>();
		label.fontSize = newSample.fontSize;
		label.color = newSample.color;
		label.deformationStyle = newSample.deformationStyle;
		label.deformationValue = newSample.deformationValue;
	}
}
