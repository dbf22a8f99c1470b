/*
 * Spawns the bike-and-pilot prefab, wires it to skins, challenge components and the camera, and
 * then drives it each frame from InputController through V2DInputController, pilotAnimation,
 * BikeSounds and EnergyManager. Challenge-specific work is sent, through switches on
 * LevelsManager.gameType, to the CollectBike, Freestyle, TricksList or Races component on this
 * GameObject. A fall sets isPilotKo, which blocks all input handling until a coroutine waits
 * timeToRespawn and replaces the instance with a new one at the RespawnPosition pose. Crossing the
 * finish line sets isChallengeFinished, winds Time.timeScale down to zero and then shows the end
 * panel with the medal result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GetComponent is called on this GameObject for InputController, EnergyManager, CollectBike,
/// Freestyle, TricksList, Races and TricksManager, so all of them must sit beside this component.
/// </summary>
public class GameController : MonoBehaviour 
{
    public Transform SpawnTransform;
    public Transform bikeAndPilotPrefab;
    /// <summary>
    /// Replaced on every respawn, so bikeIC, animationManager, bikeFallHandler and bikeSounds must
    /// be fetched again from each new instance.
    /// </summary>
    private Transform bikeAndPilotTransform;
    public BikeSkins[] bikeSkins;
    public WheelSkin[] wheelSkins;
    public PilotSkins[] pilotSKins;
    /// <summary>
    /// Set by HandlePilotFalling and cleared only at the end of respawnPilot; while it is true,
    /// Update ignores all input.
    /// </summary>
    private bool isPilotKo;
    public EndOfChallengePanel endOfChallengePanel;
    public AngarCamera angarCamera;
    
    /// <summary>
    /// Set when the input pause flag is read in Update and cleared only by the public
    /// unsetPauseMode; while it is true, Update does nothing.
    /// </summary>
    private bool isInPauseMode;
    private bool isChallengeFinished;
    /// <summary>
    /// Becomes true once the ending animation's normalizedTime reaches 1, after which the finished
    /// branch keeps the pilot idle and silent.
    /// </summary>
    private bool EndingAnimPlayed;
    private InputController inputController;
    private V2DInputController bikeIC;
    private pilotAnimation animationManager;
    private fallHandler bikeFallHandler;
    private EnergyManager energyManager;
    private BikeSounds bikeSounds;
    
    /// <summary>
    /// Counted in scaled seconds through Time.deltaTime, so with Time.timeScale at 0 the respawn
    /// wait never advances.
    /// </summary>
    private float timeToRespawn = 2.8f;
    /// <summary>
    /// Replaced in Start by SkillsManager.getPowerMapping() and passed as the pedaling force to
    /// V2DInputController.Accelerate.
    /// </summary>
    private float pilotForce = 0.27f;
    
    private float getPilotForce() { return pilotForce; }
    private void setPilotForce(float _sf) { pilotForce = _sf; }
    
    private void Start()
    {
        // Instantiate on a Transform returns Object, hence the cast.
        bikeAndPilotTransform = Instantiate(bikeAndPilotPrefab,
                                            SpawnTransform.position,
                                            SpawnTransform.rotation) as Transform;
        // The same wiring is repeated in respawnPilot, so a change here must be made there too.
        bikeAndPilotTransform.GetComponent<fallHandler>().setGC(this);
        bikeAndPilotTransform.GetComponent<BikeSkinManager>().SetSkin(bikeSkins);
        bikeAndPilotTransform.GetComponent<WheelSkinsManager>().SetSkin(wheelSkins);
        bikeAndPilotTransform.GetComponent<PilotSkinsManager>().SetSkin(pilotSKins);
        bikeAndPilotTransform.GetComponent<pilotAnimation>().setFreestyle(GetComponent<Freestyle>());
        bikeAndPilotTransform.GetComponent<pilotAnimation>().setTrickList(GetComponent<TricksList>());
        bikeIC = bikeAndPilotTransform.GetComponent<V2DInputController>();
        animationManager = bikeAndPilotTransform.GetComponent<pilotAnimation>();
        bikeFallHandler = bikeAndPilotTransform.GetComponent<fallHandler>();
        bikeSounds = bikeAndPilotTransform.GetComponent<BikeSounds>();
        angarCamera.target = bikeAndPilotTransform;
        // FindChild returns null when no direct child is named "handlebar".
        angarCamera.handleBar = bikeAndPilotTransform.FindChild("handlebar");
        inputController = GetComponent<InputController>();
        energyManager = GetComponent<EnergyManager>();
        energyManager.ResetEnergy();
        
        setPilotForce(SkillsManager.getPowerMapping());
        
        // This also resets the global Time.timeScale to 1, which a paused or finished earlier
        // session may have left at 0.
        unsetPauseMode();
        isChallengeFinished = false;
        EndingAnimPlayed = false;
        
        initializeChallenges();
    }
    
    /// <summary>
    /// Every challenge component gets CalledStart, and the one that matches gameType gets a second
    /// call from the switch; FREESTYLE_ALL and any other type get only the first round.
    /// </summary>
    private void initializeChallenges()
    {
        GetComponent<CollectBike>().CalledStart();
        GetComponent<Freestyle>().CalledStart();
        GetComponent<TricksList>().CalledStart();
        GetComponent<Races>().CalledStart();
        
        switch (LevelsManager.gameType)
        {
            case GAME_TYPE.COLLECT_BIKE_LETTERS: GetComponent<CollectBike>().CalledStart(); break;
            case GAME_TYPE.FREESTYLE_POINTS: GetComponent<Freestyle>().CalledStart(); break;
            case GAME_TYPE.FREESTYLE_TRICKS: GetComponent<TricksList>().CalledStart(); break;
            case GAME_TYPE.PUMP_AND_TRACK: GetComponent<Races>().CalledStart(); break;
            case GAME_TYPE.RACE: GetComponent<Races>().CalledStart(); break;
            default: break;
        }
    }
    
    void Update()
    {
        if (!isPilotKo && !isInPauseMode)
        {
            // Must run before any getter is read, because the getters only return what
            // UpdateControls last stored.
            inputController.UpdateControls();
            if (inputController.getPauseControl())
            {
                setPauseMode();
            }
            else 
            {
                // A trick in progress that does not allow landing ends in a fall as soon as either
                // wheel collides; the return skips the animation update for that frame.
                if (animationManager.isInFigureMode() && animationManager.fallIfLand())
                {
                    if (bikeIC.backWheel.getIsColliding() ||bikeIC.frontWheel.getIsColliding()  )
                    {
                        bikeFallHandler.handleFalling();
                        return;
                    }
                }
                
                pilotAnimation.PilotAnimationState paState = pilotAnimation.PilotAnimationState.NONE;
                // The finished branch runs in three stages: the ending animation with a releasing
                // sound, one frame that only sets EndingAnimPlayed (state NONE, no sound call),
                // then NONE with the NONE sound. Lean is zeroed in every stage.
                if (IsChallengeFinished())
                {
                    if (EndingAnimPlayed)
                    {
                        paState = pilotAnimation.PilotAnimationState.NONE;
                        bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.NONE);
                    }
                    else if (animationManager.getEndingAnimation().normalizedTime >= 1.0f)
                    {
                        EndingAnimPlayed = true;
                    }
                    else
                    {
                        paState = pilotAnimation.PilotAnimationState.ENDING;
                        bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.RELEASING);
                    }
                    bikeIC.SetLeanControl(0.0f);
                }
                else if (bikeIC.CanStartFigure() && inputController.getFigureControl() != InputController.FIGURE_CONTROL.NONE)
                {
                    switch (inputController.getFigureControl())
                    {
                        case InputController.FIGURE_CONTROL.NOHANDS: paState = pilotAnimation.PilotAnimationState.NOHAND; break;
                        case InputController.FIGURE_CONTROL.SUPERMAN: paState = pilotAnimation.PilotAnimationState.SUPERMAN; break;
                        case InputController.FIGURE_CONTROL.NOTHING: paState = pilotAnimation.PilotAnimationState.NOTHING; break;
                        case InputController.FIGURE_CONTROL.THREESIX: paState = pilotAnimation.PilotAnimationState.THREESIX; break;
                    }
                    bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.RELEASING);
                }
                else
                {
                    switch (inputController.getLeanControl())
                    {
                        // Lean strength grows with speed: a speed factor of 0.7 gives 0.98 + 0.7 /
                        // 7 = 1.08, and leaning left sends the negative value.
                        case InputController.LEAN_CONTROL.LEFT: bikeIC.SetLeanControl(-0.98f - animationManager.getSpeedFactor() / 7.0f); paState = pilotAnimation.PilotAnimationState.LEAN_BACK; break;
                        case InputController.LEAN_CONTROL.RIGHT: bikeIC.SetLeanControl(0.98f + animationManager.getSpeedFactor() / 7.0f); paState = pilotAnimation.PilotAnimationState.LEAN_FRONT; break;
                        case InputController.LEAN_CONTROL.NONE: bikeIC.SetLeanControl(0.0f); paState = pilotAnimation.PilotAnimationState.NONE; break;
                    }
                    
                    // Braking replaces accelerating in that frame and keeps the lean animation
                    // state.
                    if (inputController.getForwardControl() == InputController.FORWARD_CONTROL.BRAKE)
                    {
                        bikeIC.Brake();
                        energyManager.CalledUpdate(false);
                        bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.BRAKING);
                    }
                    else
                    {
                        bikeIC.UnBrake();
                        if (inputController.getForwardControl() == InputController.FORWARD_CONTROL.ACCELERATE)
                        {
                            // When Accelerate reports success, PEDALING overrides the lean state
                            // picked above. On failure the lean state stays and only the sound
                            // switches to releasing.
                            if (bikeIC.Accelerate(getPilotForce(), energyManager))
                            {
                                paState = pilotAnimation.PilotAnimationState.PEDALING;
                                bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.PEDALING);
                            }
                            else
                            {
                                bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.RELEASING);
                            }
                        }
                        else
                        {
                            // Accelerate is still called with zero force when nothing is pressed,
                            // so it runs with energyManager on every input frame.
                            bikeIC.Accelerate(0.0f, energyManager);
                            bikeSounds.CalledUpdate(BikeSounds.BIKE_SOUND_STATE.RELEASING);
                        }
                    }
                }
                
                animationManager.CalledUpdate(paState);
            }
        }
    }
    
    /// <summary>
    /// A time scale of 0 also freezes the Time.deltaTime-based coroutines in this class.
    /// </summary>
    private void setPauseMode()
    {
        isInPauseMode = true;
        Time.timeScale = 0.0f;
    }
    
    public void unsetPauseMode()
    {
        isInPauseMode = false;
        Time.timeScale = 1f;
    }
    
    /// <summary>
    /// The respawn pose is read from the old instance before it is destroyed. If the instance has
    /// no fallHandler, nothing happens and isPilotKo stays true.
    /// </summary>
    public void respawnPilot()
    {
        fallHandler fallhandler = bikeAndPilotTransform.GetComponent<fallHandler>();
        if (fallhandler != null)
        {
            Vector3 position = bikeAndPilotTransform.GetComponent<RespawnPosition>().getRespawnPosition();
            Quaternion rotation = bikeAndPilotTransform.GetComponent<RespawnPosition>().getRespawnRotation();
            
            fallhandler.destroyRagdoll();
            
            Destroy(bikeAndPilotTransform.gameObject);
            
            bikeAndPilotTransform = Instantiate(bikeAndPilotPrefab, position, rotation) as Transform;
            
            bikeAndPilotTransform.GetComponent<fallHandler>().setGC(this);
            bikeAndPilotTransform.GetComponent<BikeSkinManager>().SetSkin(bikeSkins);
            bikeAndPilotTransform.GetComponent<WheelSkinsManager>().SetSkin(wheelSkins);
            bikeAndPilotTransform.GetComponent<PilotSkinsManager>().SetSkin(pilotSKins);
            bikeAndPilotTransform.GetComponent<pilotAnimation>().setFreestyle(GetComponent<Freestyle>());
            bikeAndPilotTransform.GetComponent<pilotAnimation>().setTrickList(GetComponent<TricksList>());
            bikeIC = bikeAndPilotTransform.GetComponent<V2DInputController>();
            bikeSounds = bikeAndPilotTransform.GetComponent<BikeSounds>();
            animationManager = bikeAndPilotTransform.GetComponent<pilotAnimation>();
            bikeFallHandler = bikeAndPilotTransform.GetComponent<fallHandler>();
            // Trick state is reset here on each respawn, but not in Start.
            GetComponent<TricksManager>().Reset();
            
            angarCamera.target = bikeAndPilotTransform;
            angarCamera.handleBar = bikeAndPilotTransform.FindChild("handlebar");
            
            energyManager.ResetEnergy();
            
            isPilotKo = false;
        }
    }
    
    /// <summary>
    /// Inputs on the bike are zeroed at once so it coasts while the pilot is down. Each call starts
    /// its own respawn coroutine.
    /// </summary>
    public void HandlePilotFalling()
    {
        isPilotKo = true;
        bikeIC.Accelerate(0.0f, energyManager);
        bikeIC.SetLeanControl(0.0f);
        
        if (LevelsManager.gameType == GAME_TYPE.FREESTYLE_POINTS)
        {
            // Only the freestyle-points mode loses its accumulated tricks on a fall.
            GetComponent<Freestyle>().resetAllTricks();
        }
        
        StartCoroutine(RespawnPilotCoroutine());
    }
    
    IEnumerator RespawnPilotCoroutine()
    {
        float time = 0.0f;
        while (time < timeToRespawn)
        {
            time+= Time.deltaTime;
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }
        respawnPilot();
        yield return 0;
    }
    
    public V2DInputController getBikeIC() { return bikeIC; }
    
    public bool getIsPilotKO() { return isPilotKo; }

    /// <summary>
    /// Returns three empty strings when gameType has no matching challenge, for example
    /// FREESTYLE_ALL.
    /// </summary>
    public string[] GetObjectives()
    {
        switch (LevelsManager.gameType)
        {
            case GAME_TYPE.COLLECT_BIKE_LETTERS: return GetComponent<CollectBike>().GetObjectives();
            case GAME_TYPE.FREESTYLE_POINTS: return GetComponent<Freestyle>().GetObjectives();
            case GAME_TYPE.FREESTYLE_TRICKS: return GetComponent<TricksList>().GetObjectives();
            case GAME_TYPE.PUMP_AND_TRACK: return GetComponent<Races>().GetObjectives();
            case GAME_TYPE.RACE: return GetComponent<Races>().GetObjectives();
            default: return new string[]{string.Empty, string.Empty, string.Empty};
        }
    }
    
    public bool GetIsFullAds()
    {
        switch (LevelsManager.gameType)
        {
            case GAME_TYPE.COLLECT_BIKE_LETTERS: return GetComponent<CollectBike>().GetIsFullAds();
            case GAME_TYPE.FREESTYLE_POINTS: return GetComponent<Freestyle>().GetIsFullAds();
            case GAME_TYPE.FREESTYLE_TRICKS: return GetComponent<TricksList>().GetIsFullAds();
            case GAME_TYPE.PUMP_AND_TRACK: return GetComponent<Races>().GetIsFullAds();
            case GAME_TYPE.RACE: return GetComponent<Races>().GetIsFullAds();
            // Types without a challenge component count as full ads.
            default: return true;
        }
    }
    
    public void StartLineCrossed()
    {
        switch (LevelsManager.gameType)
        {
            // Collect-letters challenges have no start action, and both race types share
            // Races.StartRace.
            case GAME_TYPE.COLLECT_BIKE_LETTERS:  break;
            case GAME_TYPE.FREESTYLE_POINTS: GetComponent<Freestyle>().StartChallenge(); break;
            case GAME_TYPE.FREESTYLE_TRICKS:  GetComponent<TricksList>().StartChallenge(); break;
            case GAME_TYPE.PUMP_AND_TRACK: GetComponent<Races>().StartRace(); break;
            case GAME_TYPE.RACE: GetComponent<Races>().StartRace(); break;
            default:  break;
        }
    }
    
    public void FinishLineCrossed()
    {
        // The flag is set first, so that the next Update enters the ending branch, before the
        // challenge is closed and the slowdown starts.
        isChallengeFinished = true;
        finishChallenge();
        StartCoroutine(HandleChallengeEnding());
    }
    
    public bool IsChallengeFinished() { return isChallengeFinished; }
    
    /// <summary>
    /// Slows time linearly as 1 - t/10 while t climbs to 1.75, so the scale drops from 1 to about
    /// 0.825 and then snaps to 0. Because t advances by scaled deltaTime, this takes a little
    /// longer than 1.75 real seconds.
    /// </summary>
    IEnumerator HandleChallengeEnding()
    {
        float t = 0.0f;
        
        while (t < 1.75f)
        {
            Time.timeScale = Mathf.Max(0.0f, 1.0f - t / 10.0f);
            t += Time.deltaTime;
            yield return 0;
        }
        Time.timeScale = 0.0f;
        
        CheckForTrophy();
        
        yield return 0;
    }
    
    private void finishChallenge()
    {
        switch (LevelsManager.gameType)
        {
            case GAME_TYPE.COLLECT_BIKE_LETTERS:  break;
            case GAME_TYPE.FREESTYLE_POINTS: GetComponent<Freestyle>().EndChallenge(); break;
            case GAME_TYPE.FREESTYLE_TRICKS:  GetComponent<TricksList>().EndChallenge(); break;
            case GAME_TYPE.PUMP_AND_TRACK: GetComponent<Races>().FinishRace(); break;
            case GAME_TYPE.RACE: GetComponent<Races>().FinishRace(); break;
        }
    }
    
    /// <summary>
    /// The Vector2 from the challenge carries the medal in x and an amount in y. Types without a
    /// case leave both at 0.
    /// </summary>
    private void CheckForTrophy()
    {
        Vector2 stars = new Vector2(0,0);
        
        switch (LevelsManager.gameType)
        {
            case GAME_TYPE.COLLECT_BIKE_LETTERS:   stars = GetComponent<CollectBike>().GetAndCheckForTrophy();  break;
            case GAME_TYPE.FREESTYLE_POINTS:  stars = GetComponent<Freestyle>().GetAndCheckForTrophy();  break;
            case GAME_TYPE.FREESTYLE_TRICKS:   stars = GetComponent<TricksList>().GetAndCheckForTrophy();  break;
            case GAME_TYPE.PUMP_AND_TRACK: stars = GetComponent<Races>().GetAndCheckForTrophy();  break;
            case GAME_TYPE.RACE: stars = GetComponent<Races>().GetAndCheckForTrophy();  break;
        }
        
        float coef = 1.0f;
        // The coefficient is 1 for full ads and 0.67 otherwise.
        if (!GetIsFullAds()) coef = 0.67f;
        AMan.push(coef);
        
        // The panel's GameObject is activated before its dfPanel is told to Show.
        endOfChallengePanel.gameObject.SetActive(true);
        endOfChallengePanel.GetComponent<dfPanel>().Show();
        
        endOfChallengePanel.setMedal((int)stars.x);
        endOfChallengePanel.setAmount((int)stars.y);
    }
}
