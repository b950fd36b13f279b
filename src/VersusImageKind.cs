/// <summary>
/// Picks the list VersusImages.SetTexture reads; Big is its default.
/// </summary>
public enum VersusImageKind
{
	Small,
	Big
}
