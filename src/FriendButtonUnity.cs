/*
 * Drives one friend slot. SetFriendInfo or Sync binds a FriendInfo and requests its photo and
 * extra data, and UpdateAdditionalData applies each response to the online marker and, through
 * SetLives, to the gift button. Start first shifts the sorting order of the child renderers so
 * that later buttons draw above earlier ones, then reapplies any cached response. Clicks open a
 * friend popup and hover scales the gift button, but both are ignored while another popup is
 * shown.
 */
using UnityEngine;

public class FriendButtonUnity : MonoBehaviour
{
    internal FriendInfo friendInfo;
    internal int slotNumber;
    public GameObject onlineObject;
    Vector3 ScaleTo = new Vector3(1.2f,1.2f,1.2f);
    Vector3 OriginalScale = Vector3.one;
    public GameObject lifeButton;
    public SpriteRenderer Loading;
    public MeshRenderer PhotoTexture;
    bool showProfilePopup = true;

    /// <summary>
    /// Shared by all instances, this counts the buttons that have run UpdateRenderer, so the third
    /// button started shifts its renderers by 2*5 = 10 sorting steps.
    /// </summary>
    static int rendererOffset = 0;
    void UpdateRenderer()
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer render in renders)
        {
            var addRenderOffset = rendererOffset*5;
            render.sortingOrder += addRenderOffset;

            RendererSortLayerScript stupidRenderer = render.GetComponent<RendererSortLayerScript>();
            if (stupidRenderer)
            {
                // The sort-layer script keeps its own order value, so it gets the same shift to
                // stay aligned with the renderer.
                stupidRenderer.sortingOrder += addRenderOffset;
            }
        }
        rendererOffset++;
    }

    void Start()
    {
        UpdateRenderer();
        UpdateData();
    }

    void OnMouseDown()
    {
        if(IngamePopup.PopupsShown()) return;

        if(showProfilePopup)
        {
            // The close callback asks for the friend's extra data again, passing true where
            // SetFriendInfo passes false, and the result returns through UpdateAdditionalData.
            FriendProfilePopup.ShowFriendProfilePopup(friendInfo, () => { friendInfo.GetAdditionalData(UpdateAdditionalData, true, false); });
        }
        else
        {
            SendGiftPopup.ShowPopup(friendInfo, () => { friendInfo.GetAdditionalData(UpdateAdditionalData, true, false); });
        }
    }

    #region touch
    public void OnMouseEnter()
    {
        if(IngamePopup.PopupsShown())return;
        TweenScale.Begin(lifeButton, 0.2f, ScaleTo);
    }

    public void OnMouseExit()
    {
        if(IngamePopup.PopupsShown())return;
        TweenScale.Begin(lifeButton, 0.3f, OriginalScale);
    }
    #endregion

    internal void SetFriendInfo(FriendInfo newFriendInfo, MonsterKind fallbackFace = MonsterKind.None, int photoW = 100, int photoH = 100)
    {
        if (friendInfo == null)
        {
            friendInfo = newFriendInfo;
        }
        else
        {
            // Rebinding a slot to a friend with a different name only logs an error, and the new
            // info still replaces the old.
            if (friendInfo.name != newFriendInfo.name)
            {
                Debug.LogError("Replacing friend info " + friendInfo.GetFullName() + "->" + newFriendInfo.GetFullName());
            }
            friendInfo = newFriendInfo;
        }

        friendInfo.GetPhoto(Loading.gameObject, PhotoTexture.gameObject, fallbackFace, photoW, photoH);

        if (onlineObject != null)
        {
            NGUITools.SetActiveSelf(onlineObject, friendInfo.online);
        }
        // The online marker set above from FriendInfo is overwritten when UpdateAdditionalData
        // receives the response.
        friendInfo.GetAdditionalData(UpdateAdditionalData, false, false);
    }

    void UpdateAdditionalData(FriendInfoResponse friendInfoResponse, FriendInfo thisFriendInfo) {

        if (friendInfoResponse == null) return;

        if (friendInfoResponse != null)
        {
            if (onlineObject != null)
            {
                NGUITools.SetActiveSelf(onlineObject, friendInfoResponse.online);
            }
            SetLives(friendInfoResponse);
        }
    }

    void SetLives(FriendInfoResponse friendInfoResponse)
    {

        // The gift button shows only for someone other than the local player whose response is
        // known, whose lives are below RubySetup.MaxLives, and only while Auth allows gifts to be
        // sent now.
        if (Friends.GetMyInfo()!=friendInfo && friendInfoResponse != null && friendInfoResponse.livesAmount < RubySetup.MaxLives && Auth.CanGiftsBeSentNow())
        {
            if (lifeButton != null)
            {
                NGUITools.SetActiveSelf(lifeButton.gameObject, true);
            }

            // In profile mode the collider is left alone so the profile popup can still open, and
            // otherwise clicks follow gift availability.
            if (GetComponent<Collider>() != null && !showProfilePopup)
            {
                GetComponent<Collider>().enabled = true;
            }        
        }
        else
        {
            if (lifeButton != null)
            {
                NGUITools.SetActiveSelf(lifeButton.gameObject, false);
            }

            if (GetComponent<Collider>() != null && !showProfilePopup)
            {
                GetComponent<Collider>().enabled = false;
            }        
        }
    }

    internal void Reset()
    {
          // friendInfo must already be set, and the cached response is reapplied without a new
          // request.
          UpdateAdditionalData(friendInfo.friendInfoResponse, friendInfo);
    }

    void UpdateData()
    {
        if (friendInfo != null)
        {
            UpdateAdditionalData(friendInfo.friendInfoResponse, friendInfo);
        }
        else
        {
            UpdateAdditionalData(null, null);
        }
    }

    public void Sync(FriendInfo info)
    {
        // Loads a 48x48 photo instead of the 100x100 default, then reapplies the cached response
        // at once.
        SetFriendInfo(info, MonsterKind.None, 48, 48);
        UpdateData();
    }
}
