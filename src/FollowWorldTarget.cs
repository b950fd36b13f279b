/*
 * Keeps this GUI object over a world-space target every frame, in edit mode too, hiding its
 * children while the target is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowWorldTarget : MonoBehaviour {
	public Transform target;
	private bool hidden = false;

	void LateUpdate () {
		if (target != null) {
			if (target.gameObject.activeInHierarchy) {
				if (hidden) {
					NGUITools.SetActiveChildren(gameObject, true);
					hidden = false;
				}
				// Maps the target through the main camera's screen space into the GUI camera's
				// world space.
				transform.position = GuiBase.GuiCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position));
			} else if (!hidden) {
				hidden = true;
				NGUITools.SetActiveChildren(gameObject, false);
			}
		}
	}
}
