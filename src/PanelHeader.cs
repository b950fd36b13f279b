/*
 * Sets the draw depth of this object's UIWidget, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelHeader : MonoBehaviour
{
    public void SetDepth(int depth) {
        UIWidget w = GetComponent<UIWidget>();
        w.depth = depth;
    }
}
