using UnityEngine;

public class PilotSkinsManager : MonoBehaviour {

    /// <summary>
    /// Static, so one choice is shared by every instance of this manager.
    /// </summary>
    public static PilotSkins.PILOT_SKIN pilotSkin;
    public SkinnedMeshRenderer pilotRenderer;

    public void SetSkin(PilotSkins[] pilotSkins)
    {
        PilotSkins pilot = null;

        for (int i = 0; i < pilotSkins.Length; i++)
        {
            if (pilotSkins[i].pilotSkin == pilotSkin && PilotSkins.isUnlocked(pilotSkin))
            {
                pilot = pilotSkins[i];
                break;
            }
        }

        if (pilot == null) //The skin we had before is not owned right now (either not unlocked, or was not set enough times)
        {
            // The first unlocked entry in array order becomes the fallback skin.
            for (int i = 0; i < pilotSkins.Length; i++)
            {
                if (PilotSkins.isUnlocked(pilotSkins[i].pilotSkin))
                {
                    pilot = pilotSkins[i];
                    break;
                }
            }
        }

        pilotRenderer.material.mainTexture = pilot.pilotTexture;
    }
}
