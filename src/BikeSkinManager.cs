/*
 * Applies the skin held in bikeSkin to the frame and back renderers, falling back to the earliest
 * unlocked entry when that skin is missing or locked.
 */
using UnityEngine;

public class BikeSkinManager : MonoBehaviour {

    /// <summary>
    /// Static, so one chosen skin is shared by every manager instance.
    /// </summary>
    public static BikeSkins.BIKE_SKIN bikeSkin;
    public MeshRenderer frameRenderer;
    public MeshRenderer triangleRenderer;

    public void SetSkin(BikeSkins[] bikeSkins)
    {
        BikeSkins bike = null;

        for (int i = 0; i < bikeSkins.Length; i++)
        {
            // Only an unlocked match counts; the first match ends the search.
            if (bikeSkins[i].bikeSkin == bikeSkin && BikeSkins.isUnlocked(bikeSkin))
            {
                bike = bikeSkins[i];
                break;
            }
        }

        if(bike == null) //The skin we had before is not owned right now (either not unlocked, or was not set enough times)
        {
            // Array order decides the fallback skin.
            for (int i = 0; i < bikeSkins.Length; i++)
            {
                if (BikeSkins.isUnlocked(bikeSkins[i].bikeSkin))
                {
                    bike = bikeSkins[i];
                    break;
                }
            }
        }

        // Reading material gives this renderer its own material copy, so other objects keep their
        // textures.
        frameRenderer.material.mainTexture = bike.bikeFrameTexture;
        triangleRenderer.material.mainTexture = bike.bikeBackTexture;
    }
}
