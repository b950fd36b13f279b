// Stand-in for NGUI's UIButtonScale: the press/hover scale effect of a button; the game only adds it, nothing is drawn.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
