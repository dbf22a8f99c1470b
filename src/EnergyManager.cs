/*
 * Tracks energy from 0 to 100 that drains while the caller asks to consume and refills otherwise,
 * mirroring it to the slider after each change; amounts scale with Time.deltaTime, so CalledUpdate
 * is called once per frame and reports whether energy was actually spent.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour {


    public dfSlider energySlider;
    float energy;
    float regenerationRate;
    float consumptionRate;
    float timeToRecover;
    float minValueToConsume = 2f;
    float timeToRecoverCrit = 0.45f;

    // Use this for initialization
    void Start () {
        energy = 100;
        // Both rates are the seconds a full 0-to-100 change takes; an endurance value of 5 gives
        // 2.65 to refill and 5.3 to drain.
        regenerationRate = 5.45f - SkillsManager.getSkillValue(SkillsManager.SKILL_TYPE.ENDURANCE) * 2.8f / 5f;  
        consumptionRate = 2.5f + SkillsManager.getSkillValue(SkillsManager.SKILL_TYPE.ENDURANCE) * 2.8f / 5f; 
        
        timeToRecover = 0;
        UpdateGUI();
	}
	public bool CalledUpdate(bool _consume)
    {
        if (_consume)
        {
            // Once energy is at or below 2, consuming stops, and refilling begins only after 0.45
            // seconds of such calls.
            if (energy <= minValueToConsume)
            {
                timeToRecover += Time.deltaTime;
                if (timeToRecover >= timeToRecoverCrit) 
                {
                    Recover();
                }
                return false;

            }
            else
            {
                Consume();
                // Resetting restarts that wait for the next time energy runs low.
                timeToRecover = 0;
                return true;
            }
        }else
        {
            Recover();
            UpdateGUI();
            return false;
        }
    }

    void UpdateGUI()
    {
        energySlider.Value = energy;
    }

    void Consume()
    {
        energy = Mathf.Max(0, energy - 100 * Time.deltaTime / consumptionRate);
        UpdateGUI();
    }

    void Recover()
    {
        energy = Mathf.Min(100,energy + 100 * Time.deltaTime / regenerationRate);
        UpdateGUI();
    }

    public void ResetEnergy()
    {
        energy = 100;
        UpdateGUI();
    }
}
