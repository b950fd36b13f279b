using UnityEngine;

/// <summary>
/// The base of the plain buttons that act on their own OnClick message.
/// </summary>
public class SimpleButton : MonoBehaviour
{
}
