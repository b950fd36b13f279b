using UnityEngine;

/// <summary>
/// Marks the main panel of a window, the part that a show animation moves.
/// </summary>
public class MainPanel : MonoBehaviour
{
}
