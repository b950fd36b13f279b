/*
 * Edit-mode component that holds one private widget reference.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelBackground : MonoBehaviour
{
	private UIWidget uiWidget;

}
