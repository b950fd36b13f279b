/*
 * Carries the campaign, level and sub-level for a LevelButtonNew placed in the scene and pushes
 * them into it on Start through UpdateLevelButton. It also names its transform after those values,
 * can set its z from its y, and shows or hides the level button as this object enters or leaves
 * camera view.
 */
using UnityEngine;

public class LevelButtonNewLoaderUnity : MonoBehaviour
{
	public int levelIndex;
	public Campaign campaign;
	public int subLevelIndex;
	public GameObject textureOnCompleted;
	public GameObject textureOnActive;
	public GameObject activateOnCompleted;
	public int designIndex;

	public LevelButtonNew levelButton;

	/// <summary>
	/// Example: campaign value 2, level 5, sub-level 1 gives "LevelButtonLoaderUnity2-5_1";
	/// sub-level 0 drops the "_1" part.
	/// </summary>
	private void UpdatePrefabName()
	{

		if (subLevelIndex > 0)
		{
			transform.name = "LevelButtonLoaderUnity" + (int)campaign + "-" + levelIndex+"_"+subLevelIndex;
		}
		else
		{
			transform.name = "LevelButtonLoaderUnity" + (int)campaign + "-" + levelIndex;
		}
	}

	private void Start()
	{
		UpdateLevelButton();
	}

	/// <summary>
	/// Unity calls these when a renderer on this object enters or leaves any camera's view.
	/// </summary>
	private void OnBecameVisible()
	{
		NGUITools.SetActiveSelf(levelButton.gameObject, true);
	}
	
	private void OnBecameInvisible()
	{
		NGUITools.SetActiveSelf(levelButton.gameObject, false);
	}

	internal void UpdateLevelButton()
	{
		CampaignMapUnity campaignMap = CampaignMapUnity.GetInstance();
		if (campaignMap != null && campaignMap.mapVolume == CampaignMapUnity.MapVolume.MIDDLE)
		{
			if (campaignMap.sortButtons)
			{
				// z becomes y/100, so y 250 gives z 2.5; this happens only on a MIDDLE-volume map
				// with sortButtons set.
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.y / 100);
			}
		}
		else
		{
			Debug.LogWarning("CampaignMap not found yet!");
		}

		UpdatePrefabName();

		if (levelButton != null)
		{
			// The loader's textures only fill gaps and never replace textures already set on the
			// level button.
			if (levelButton.textureOnCompleted == null)
			{
				levelButton.textureOnCompleted = textureOnCompleted;
			}

			if (levelButton.textureOnActive == null)
			{
				levelButton.textureOnActive = textureOnActive;
			}
			levelButton.SetCampaignAndLevelIndex(campaign, levelIndex, subLevelIndex);
		}
	}
}
