using UnityEngine;

/// <summary>
/// The friend pick button that GuiSettings hands out as its friend pick prefab.
/// </summary>
public class FriendButton : MonoBehaviour
{
}
