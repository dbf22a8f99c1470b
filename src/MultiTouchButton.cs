using UnityEngine;

/// <summary>
/// A touch button, pressed while any touch lies on its screen area, so several buttons can be
/// pressed at once.
/// </summary>
public class MultiTouchButton : MonoBehaviour
{
    public enum STATE
    {
        PRESSED,
        RELEASED
    };

    /// <summary>
    /// The button's area in screen pixels, from the bottom-left corner as touches are.
    /// </summary>
    public Rect screenArea;

    public STATE state
    {
        get
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && screenArea.Contains(touch.position))
                {
                    return STATE.PRESSED;
                }
            }
            return STATE.RELEASED;
        }
    }
}
