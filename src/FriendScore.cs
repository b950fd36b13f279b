using UnityEngine;

/// <summary>
/// A friend's score entry that GuiSettings hands out as its friend score prefab.
/// </summary>
public class FriendScore : MonoBehaviour
{
}
