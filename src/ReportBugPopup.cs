/*
 * Lets the player send a support message and copy the client uid. ManualAwake shows the uid and
 * clears the input, SendReport passes the text to StatisticCollector.SupportEvent and closes, and
 * CopyUid puts the same uid on the clipboard.
 */
using System;
public class ReportBugPopup : IngamePopup
{
    public UILabel myUid;
    public UIInput message;

    public static void ShowPopup(Action onClose = null)
    {
        var popup = PrefabLibrary.GetPreloadedPopup(typeof(ReportBugPopup)) as ReportBugPopup;
        popup.onClose = onClose;
        popup.StartAnimation();
    }

    protected override void ManualAwake()
    {
        myUid.text = Payments.GetClientSystemUid();
        message.value = string.Empty;
    }

    public void SendReport()
    {
        StatisticCollector.SupportEvent(message.value, true);
        Close();
    }

    public void CopyUid()
    {
        NGUITools.clipboard = Payments.GetClientSystemUid();
    }
}
