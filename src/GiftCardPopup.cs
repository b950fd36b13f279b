/// <summary>
/// Collects a gift card code and passes it to Integration.ActivateGiftCard before closing.
/// ManualAwake clears the input and gives it focus through UICamera.selectedObject, so typing
/// starts there.
/// </summary>
public class GiftCardPopup : IngamePopup
{
    public UIInput message;

    public static void ShowPopup(System.Action onClose = null)
    {
        var popup = PrefabLibrary.GetPreloadedPopup(typeof(GiftCardPopup)) as GiftCardPopup;
        popup.onClose = onClose;
        popup.StartAnimation();
    }

    protected override void ManualAwake()
    {
        message.value = string.Empty;
        UICamera.selectedObject = message.gameObject;
    }

    public void ActivateGiftCard()
    {
        Integration.ActivateGiftCard(message.value);
        
        Close();
    }   
}
