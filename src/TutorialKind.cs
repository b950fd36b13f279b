/// <summary>
/// Help pages in page order; TutorialPopup wraps paging at the member count.
/// </summary>
public enum TutorialKind
{
	Moves,
	Spells,
	Stars,
	Lives
}
