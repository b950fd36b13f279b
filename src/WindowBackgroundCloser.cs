using UnityEngine;

/// <summary>
/// The dimmed background behind a window. It fades in to the background colour of GuiSettings and
/// out to nothing; a click on it hides the options panel it lies behind.
/// </summary>
public class WindowBackgroundCloser : MonoBehaviour
{
	public void Disable()
	{
		TweenAlpha tweenAlpha = base.GetComponent<TweenAlpha>();
		if (tweenAlpha != null)
		{
			tweenAlpha.enabled = false;
		}
		this.SetAlpha(0f);
		NGUITools.SetActiveSelf(base.gameObject, false);
	}

	public void SlowHide(float time)
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, time, 0f);
		EventDelegate.Set(tweenAlpha.onFinished, this.Disable, true);
	}

	/// <summary>
	/// Shows the background at the colour's alpha, fading in over time when fade is true.
	/// </summary>
	public void StartAnimation(float time, bool fade)
	{
		Color color = (GuiSettings.GetInstance() != null) ? GuiSettings.GetInstance().GetBackgroundColor() : new Color(0f, 0f, 0f, 0.62f);
		UIWidget widget = base.GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color = color;
		}
		NGUITools.SetActiveSelf(base.gameObject, true);
		// A hide still fading out must not end by disabling the background shown again.
		TweenAlpha hide = base.GetComponent<TweenAlpha>();
		if (hide != null)
		{
			hide.onFinished.Clear();
			hide.enabled = false;
		}
		if (fade)
		{
			TweenAlpha.Begin(base.gameObject, time, color.a).from = 0f;
		}
		else
		{
			this.SetAlpha(color.a);
		}
	}

	private void SetAlpha(float alpha)
	{
		UIRect rect = base.GetComponent<UIRect>();
		if (rect != null)
		{
			rect.alpha = alpha;
		}
	}

	private void OnClick()
	{
		if (ConfigPanel.instance != null && ConfigPanel.instance.optionPanelShown)
		{
			ConfigPanel.instance.HideSecondLevel(false);
		}
	}
}
