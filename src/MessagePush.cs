/*
 * Builds a time on the current local date from an hour, minute and second, then passes it to the
 * DateTime overload of NotificationMessage.
 */
using System;
using UnityEngine;

public class MessagePush : MonoBehaviour
{
    /// <summary>
    /// The DateTime constructor throws ArgumentOutOfRangeException for an hour outside 0 to 23 or a
    /// minute or second outside 0 to 59.
    /// </summary>
    public static void NotificationMessage(string message, bool isRepeatDay, 
                                    int hour, int min=0, int sec=0)
    {
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
        DateTime newDate = new DateTime(year, month, day, hour, min, sec);
        NotificationMessage(message, newDate, isRepeatDay);
    }

    public static void NotificationMessage(string message, 
                                    DateTime newDate, bool isRepeatDay)
    {
    }

    void Awake()
    {
    }

    void OnApplicationPause(bool paused)
    {
    }

    void CleanNotification()
    {
    }
}
