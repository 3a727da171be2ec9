using UnityEngine;
using System;

public class UNativeLibNotification : MonoBehaviour {
    readonly private int notifyId = 371158;
    /// <summary>
    /// Delay in milliseconds: 2 * 60 * 60 * 1000 = 7,200,000, two hours.
    /// </summary>
    readonly private int notifyDelay = 2 * 60 * 60 * 1000;
    readonly private string notifyAppName = "Road Cross";
    private string[] notifyText = new[] {
        "Get your reward today if you play",
        "So many roads to cross",
        "We are 8bit people",
        "Play to unlock new characters",
        "Beware ! Cars on the road",
        "Can you beat your high score ?",
        "So many beautiful parks",
        "Hi ;)"
    };

    void Start()
    {
        GenerateRandomNotification();
    }

    /// <summary>
    /// Shows the notification.
    /// </summary>
    /// <returns>-1 on non-Android platforms; 0 on success</returns>
    /// <param name="time">Time in milliseconds for previous notification invalidation.</param>
    /// <param name="id">Identifier.</param>
    /// <param name="title">Title.</param>
    /// <param name="text">Text.</param>
    private int ShowNotification(long time, int id, string title, string text)
    {
        //check for non android platform
        if (Application.platform != RuntimePlatform.Android)
        {
            return -1;
        }

        // Android only: calls into a Java notification service through JNI and the current Unity
        // activity.
        AndroidJavaClass notifyLocal = new AndroidJavaClass("com.angels.lib.notifyservice.UNativeNotification");
        AndroidJavaObject notifyInstance = notifyLocal.CallStatic<AndroidJavaObject>("getInstance");

        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");


        // stopService to force update notification text.
        notifyInstance.Call<int>("stopNotificationService", androidActivity);

        // call android java object for showing notification.
        notifyInstance.Call<int>("showNotification", androidActivity, time, id, title, text);

        // Releases the Java references that the wrappers hold.
        androidActivity.Dispose();
        playerClass.Dispose();
        notifyInstance.Dispose();
        notifyLocal.Dispose();

        return 0;
    }

    private void GenerateRandomNotification()
    {
        // Random.Range with int arguments excludes the upper bound, so i is always a valid index
        // into notifyText.
        int i = UnityEngine.Random.Range(0, notifyText.Length);
        // Runs once per Start, so every scene load reschedules the reminder with a new random line
        // under the same id.
        ShowNotification(notifyDelay, notifyId, notifyAppName, notifyText[i]);
    }

}
