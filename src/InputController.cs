/*
 * Turns either keyboard keys or on-screen MultiTouchButton states into three held-control enums
 * (forward, lean, figure) each time UpdateControls runs; GameController calls it once per frame
 * and then reads the getters. Each control keeps a fixed priority when several inputs are held,
 * and isPedalingDisabled removes only the accelerate choice.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    public MultiTouchButton accelerateBtn;
    public MultiTouchButton brakeBtn;
    public MultiTouchButton leanBackBtn;
    public MultiTouchButton leanFrontBtn;
    public MultiTouchButton bbBtn;
    public MultiTouchButton nohandBtn;
    public MultiTouchButton supermanBtn;
    public MultiTouchButton nothingBtn;
    
    public GameController gc;
    
    /// <summary>
    /// Private, starts false and is not changed by any member of this class, so UpdateControls
    /// takes the touch path.
    /// </summary>
    private bool isKeyboardControlled = false;
    
    public enum FORWARD_CONTROL 
    { 
        ACCELERATE = 0, 
        BRAKE = 1, 
        NONE = 2 
    };
    private FORWARD_CONTROL forwardControl = FORWARD_CONTROL.NONE;
    
    public enum LEAN_CONTROL 
    { 
        LEFT = 0, 
        RIGHT = 1, 
        NONE = 2 
    };
    private LEAN_CONTROL leanControl = LEAN_CONTROL.NONE;
    
    public enum FIGURE_CONTROL 
    { 
        NONE = 0, 
        NOHANDS = 1, 
        SUPERMAN = 2, 
        NOTHING = 3, 
        THREESIX = 4, 
    };
    /// <summary>
    /// Starts at NONE, the enum's zero value.
    /// </summary>
    private FIGURE_CONTROL figureControl;
    
    private bool isPedalingDisabled = false;
    /// <summary>
    /// Changed only through setPauseControl; neither update path clears it.
    /// </summary>
    private bool pauseControl = false;
    
    public void UpdateControls()
    {
        if (isKeyboardControlled)
        {
            UpdateKeyboardControls();
        }
        else
        {
            UpdateTouchControls();
        }
    }
    
    void UpdateKeyboardControls()
    {
        // While paused, the keyboard path keeps the last control values; the touch path has no
        // such check.
        if (pauseControl) return;
        
        // Left takes priority over right when both are held.
        if (Input.GetKey(KeyCode.LeftArrow)) leanControl = LEAN_CONTROL.LEFT;
        else if (Input.GetKey(KeyCode.RightArrow)) leanControl = LEAN_CONTROL.RIGHT; 
        else leanControl = LEAN_CONTROL.NONE;
        
        // With pedaling disabled, Up falls through to the brake check, so Down still brakes and Up
        // alone gives NONE.
        if ((Input.GetKey(KeyCode.UpArrow)) && !isPedalingDisabled) forwardControl = FORWARD_CONTROL.ACCELERATE;
        else if (Input.GetKey(KeyCode.DownArrow)) forwardControl = FORWARD_CONTROL.BRAKE;
        else forwardControl = FORWARD_CONTROL.NONE;
        
        // Key order sets figure priority: A, then Z, E, R.
        if (Input.GetKey(KeyCode.A)) figureControl = FIGURE_CONTROL.NOHANDS;
        else if (Input.GetKey(KeyCode.Z)) figureControl = FIGURE_CONTROL.SUPERMAN;
        else if (Input.GetKey(KeyCode.E)) figureControl = FIGURE_CONTROL.NOTHING;
        else if (Input.GetKey(KeyCode.R)) figureControl = FIGURE_CONTROL.THREESIX;
        else figureControl = FIGURE_CONTROL.NONE;
    }
    
    void UpdateTouchControls()
    {
        if (leanBackBtn.state == MultiTouchButton.STATE.PRESSED) leanControl = LEAN_CONTROL.LEFT;
        else if (leanFrontBtn.state == MultiTouchButton.STATE.PRESSED) leanControl = LEAN_CONTROL.RIGHT;
        else leanControl = LEAN_CONTROL.NONE;
        
        // Accelerate beats brake when both buttons are pressed, unless pedaling is disabled.
        if ((accelerateBtn.state == MultiTouchButton.STATE.PRESSED) && !isPedalingDisabled) forwardControl = FORWARD_CONTROL.ACCELERATE;
        else if (brakeBtn.state == MultiTouchButton.STATE.PRESSED) forwardControl = FORWARD_CONTROL.BRAKE;
        else forwardControl = FORWARD_CONTROL.NONE;
        
        // On touch, the bb button (THREESIX) is checked first, a different priority from the
        // keyboard.
        if (bbBtn.state == MultiTouchButton.STATE.PRESSED) figureControl = FIGURE_CONTROL.THREESIX;
        else if (nohandBtn.state == MultiTouchButton.STATE.PRESSED) figureControl = FIGURE_CONTROL.NOHANDS;
        else if (supermanBtn.state == MultiTouchButton.STATE.PRESSED) figureControl = FIGURE_CONTROL.SUPERMAN;
        else if (nothingBtn.state == MultiTouchButton.STATE.PRESSED) figureControl = FIGURE_CONTROL.NOTHING;
        else figureControl = FIGURE_CONTROL.NONE;
    }
    
    public LEAN_CONTROL getLeanControl() {return leanControl;}
    public FORWARD_CONTROL getForwardControl() {return forwardControl;}
    public bool getPauseControl() {return pauseControl;}
    public void setPauseControl(bool p) {pauseControl = p;}
    public FIGURE_CONTROL getFigureControl() { return figureControl; }
    public void setIsPedalingDisabled(bool _b) {isPedalingDisabled = _b;}
}
