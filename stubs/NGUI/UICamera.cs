// Stand-in for NGUI's UICamera: the event camera; keeps the object that has the input focus.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;
}
