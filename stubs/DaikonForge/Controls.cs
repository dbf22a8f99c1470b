// Stand-in for the Daikon Forge GUI controls, written for this project: plain components that only
// keep their state (visible, enabled, text, value) so the host can print it; nothing is drawn.
using UnityEngine;

public class dfControl : MonoBehaviour
{
    public bool IsVisible = true;
    public bool IsEnabled = true;

    // Showing a hidden control tells its object's scripts (OnControlShown), as the GUI would.
    public void Show()
    {
        bool wasHidden = !IsVisible;
        IsVisible = true;
        if (wasHidden)
        {
            gameObject.SendMessage("OnControlShown");
        }
    }

    public void Hide()
    {
        IsVisible = false;
    }

    public void Disable()
    {
        IsEnabled = false;
    }
}

public class dfPanel : dfControl
{
}

public class dfButton : dfControl
{
}

public class dfSprite : dfControl
{
}

public class dfLabel : dfControl
{
    public string Text = "";
}

public class dfSlider : dfControl
{
    public float Value;
}
