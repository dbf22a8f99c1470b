/*
 * Puts one wheel skin's texture on every listed wheel renderer, picking from the given skins by
 * the static wheelSkin, which all instances share.
 */
using UnityEngine;

public class WheelSkinsManager : MonoBehaviour {

    public static WheelSkin.WHEEL_SKIN wheelSkin;
    public MeshRenderer[] wheelRenderers;

    /// <summary>
    /// As BikeSkinManager: the chosen skin when it is unlocked, else the first unlocked one.
    /// </summary>
    public void SetSkin(WheelSkin[] wheelSkins)
    {
        WheelSkin wheel = null;

        for (int i = 0; i < wheelSkins.Length; i++)
        {
            if (wheelSkins[i].wheelSkin == wheelSkin && WheelSkin.isUnlocked(wheelSkin))
            {
                wheel = wheelSkins[i];
                break;
            }
        }

        // The fallback takes the first unlocked entry; STANDARD counts as unlocked with no stored
        // flag, so it is found here when the array holds it.
        if (wheel == null)
        {
            for (int i = 0; i < wheelSkins.Length; i++)
            {
                if (WheelSkin.isUnlocked(wheelSkins[i].wheelSkin))
                {
                    wheel = wheelSkins[i];
                    break;
                }
            }
        }

        foreach (MeshRenderer wheelRenderer in wheelRenderers)
        {
            wheelRenderer.material.mainTexture = wheel.wheelTexture;
        }
    }
}
