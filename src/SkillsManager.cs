/// <summary>
/// The rider's skill levels, 0 to 5, kept with PPEnc; 0 when none is stored.
/// </summary>
public static class SkillsManager
{
    public enum SKILL_TYPE
    {
        ENDURANCE,
        POWER
    };

    private const int SKILL_KEY = 64000;
    
    /// <summary>
    /// Pilot force at power level 0, and what each level adds.
    /// </summary>
    private const float BASE_POWER = 0.27f;
    private const float POWER_PER_LEVEL = 0.03f;

    public static int getSkillValue(SKILL_TYPE _type) { return PPEnc.getSPPI(SKILL_KEY + (int)_type, 0); }

    public static float getPowerMapping() { return BASE_POWER + getSkillValue(SKILL_TYPE.POWER) * POWER_PER_LEVEL; }
}
