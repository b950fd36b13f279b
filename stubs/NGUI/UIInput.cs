// Stand-in for NGUI's UIInput: an input field keeping the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}
