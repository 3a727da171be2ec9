/*
 * On Start, fills badges with two blank 4x4 ARGB32 textures, calls Destroy on its object when
 * Badge.appStartedValue is true, and then marks itself DontDestroyOnLoad.
 */
using UnityEngine;

public class BadgeImages : MonoBehaviour
{
    public Texture2D[] badges = new Texture2D[2];

    void Start()
    {
        badges[0] = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        badges[1] = new Texture2D(4, 4, TextureFormat.ARGB32, false);

        if (Badge.appStartedValue)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this);
    }
}
