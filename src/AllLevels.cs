using UnityEngine;

/// <summary>
/// The prefab that holds the level boards; the project config points at it.
/// </summary>
public class AllLevels : MonoBehaviour
{
}
