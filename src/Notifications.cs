/*
 * Schedules Android local notifications by calling static methods on a Java class through JNI.
 * Initialize invokes the class's "initialize" method. ScheduleLocalNotification converts the time
 * to Unix milliseconds and passes it, with title and body, to "sendNotification". Each call
 * creates and disposes its own AndroidJavaClass and logs any exception rather than throwing.
 * RemoveAllLocalNotifications does nothing.
 */
using System;
using UnityEngine;

public static class Notifications 
{
    public static void Initialize()
    {
        try
        {
            Debug.Log("Init notifications");

            // Enables JNI helper debug logging before the Java call.
            AndroidJNIHelper.debug = true;
            using(AndroidJavaClass jc = new AndroidJavaClass ("com.dalderio.steamdefense.AndroidNotifications.Notifications")) {
                jc.CallStatic ("initialize");
            }
        }
        catch(Exception e) 
        {
            Debug.LogError("Exception: " + e);
        }
    }

    /// <summary>
    /// SendNotification takes subject before message, so title goes second and body third.
    /// </summary>
    public static void ScheduleLocalNotification(DateTime when, string body, string title)
    {
        SendNotification(TimeMillis(when), title, body);
    }

    /// <summary>
    /// Counts milliseconds since Utils.UnixStartTime; a time one day later gives 86400000. The cast
    /// drops fractional milliseconds.
    /// </summary>
    public static long TimeMillis(DateTime d) 
    {
        return (long)(d - Utils.UnixStartTime).TotalMilliseconds;        
    }

    /// <summary>
    /// when is an epoch-millisecond value in the form TimeMillis produces.
    /// </summary>
    public static void SendNotification(long when, string subject, string message)
    {
        try
        {
            AndroidJNIHelper.debug = true;
            Debug.Log("Scheduling notification on: " + when + ", subject: " + subject + ", message: " + message);
            using(AndroidJavaClass jc = new AndroidJavaClass ("com.dalderio.steamdefense.AndroidNotifications.Notifications")) {
                jc.CallStatic ("sendNotification", when, subject, message);
            }
        }
        catch(Exception e) 
        {
            Debug.LogError("Exception: " + e);
        }
    }

    public static void RemoveAllLocalNotifications()
    {
    }
}
