using UnityEngine;

/// <summary>
/// Holds the store links of the two promoted games and puts the kept BadgeImages' textures on their
/// buttons. Runs after BadgeImages.Start.
/// </summary>
public class Badge : MonoBehaviour
{
    public static string url_1 = "BADGE_1_STORE_LINK_PLACEHOLDER";
    public static string url_2 = "BADGE_2_STORE_LINK_PLACEHOLDER";
    /// <summary>
    /// Set at the first scene start, so that the BadgeImages copy of each reloaded scene removes
    /// itself.
    /// </summary>
    public static bool appStartedValue;

    void Start()
    {
        // Find returns the oldest object of the name, which is the kept BadgeImages.
        BadgeImages images = GameObject.Find(MainPrefs.BADGE_IMAGES).GetComponent<BadgeImages>();
        GameObject.Find(MainPrefs.BADGE_1).GetComponent<Renderer>().material.mainTexture = images.badges[0];
        GameObject.Find(MainPrefs.BADGE_2).GetComponent<Renderer>().material.mainTexture = images.badges[1];
        appStartedValue = true;
    }
}
