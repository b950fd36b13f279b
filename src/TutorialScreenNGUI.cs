/// <summary>
/// The game's tutorial screen: each step shows its localized text, "Tutorial" and the kind's name
/// (e.g. TutorialMoves), on the label inside the border.
/// </summary>
public class TutorialScreenNGUI : TutorialScreen
{
	public UILabel text;

	public override void SetTutorialKind(TutorialKind tutorialKind)
	{
		this.CloseAll();
		UIUtils.Localize(this.text, "Tutorial" + tutorialKind);
	}
}
