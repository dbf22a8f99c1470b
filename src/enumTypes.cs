/*
 * Defines the challenge types and a static LevelsManager that holds the current game type, the
 * mini-game count per level for each type, medals stored in PlayerPrefs and the completion
 * percentages built from them. It also handles level unlocking, purchase, names, prices and
 * scene-to-level mapping. Per-level arrays are indexed by level number from 0 to LEVELS_COUNT - 1.
 * The trailing enums list tricks and front/back wheel and suspension sides.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The first five values are in the same order as the tab indices in setGameType. FREESTYLE_ALL is
/// used only as a combined bucket in the count and medal sums.
/// </summary>
public enum GAME_TYPE
{
    RACE,
    PUMP_AND_TRACK,
    FREESTYLE_POINTS,
    FREESTYLE_TRICKS,
    COLLECT_BIKE_LETTERS,
    FREESTYLE_ALL
};

public static class LevelsManager
{
    /// <summary>
    /// Must match the length of every per-level array below, or the loops index past their ends.
    /// </summary>
    public static int LEVELS_COUNT = 4;
    public static GAME_TYPE gameType = GAME_TYPE.RACE;
    public static int gameNb = 0;
    
    public static int levelNb = 21;
    /// <summary>
    /// Each array has one entry per level; the value is how many mini-games of that type the level
    /// has.
    /// </summary>
    public static int[] raceGamesCount = { 4, 4, 4, 4};
    public static int[] pumpandtrackGamesCount = { 3, 4, 4, 3};
    public static int[] freestylePointsGamesCount = { 4, 4, 4, 4};
    public static int[] freestyleTLGamesCount = { 4, 4, 4, 4};
    public static int[] collectGamesCount = {3, 4, 4, 4};
    
    /// <summary>
    /// Indices outside 0 to 4 leave gameType unchanged, and FREESTYLE_ALL can't be chosen here.
    /// </summary>
    public static void setGameType(int _tabIndex)
    {
        switch(_tabIndex)
        {
            case 0: gameType = GAME_TYPE.RACE; break;
            case 1: gameType = GAME_TYPE.PUMP_AND_TRACK; break;
            case 2: gameType = GAME_TYPE.FREESTYLE_POINTS; break;
            case 3: gameType = GAME_TYPE.FREESTYLE_TRICKS; break;
            case 4: gameType = GAME_TYPE.COLLECT_BIKE_LETTERS; break;
        }
    }
    
    /// <summary>
    /// True when _gameNb is a valid mini-game index: level 1 race has 4 games, so 0 to 3 exist.
    /// </summary>
    public static bool isExisting(int _lev, GAME_TYPE _gt, int _gameNb) { return getMiniGamesCountByLevel(_lev, _gt) > _gameNb; }
    
    /// <summary>
    /// Unrecorded mini-games read as 0 medals.
    /// </summary>
    public static int getMedal(int _lev, GAME_TYPE _gt, int _gameNb) { return PlayerPrefs.GetInt(getMedalKey(_lev, _gt, _gameNb), 0); }
    /// <summary>
    /// Saves PlayerPrefs at once, and stores the value as given with no range check.
    /// </summary>
    public static void setMedal(int _lev, GAME_TYPE _gt, int _gameNb, int _medal) { PlayerPrefs.SetInt(getMedalKey(_lev, _gt, _gameNb), _medal); PlayerPrefs.Save(); }
    
    public static float getLevelCompletionByGame(int _lev, GAME_TYPE _gt) 
    {
        // The percentage assumes at most 3 medals per mini-game: level 0 race has a maximum of 4 ×
        // 3 = 12, so stored medals of 3, 2, 0 and 1 give 6 × 100 / 12 = 50.
        return getMedalsCountByLevelAndGame(_lev, _gt) * 100.0f / getMaxMedalsCountByLevelAndGame(_lev, _gt);
    }

    public static float getLevelCompletion(int _lev) 
    {
        int maxMedalsCountOnLevel = getMaxMedalsCountByLevel(_lev);
        int medalsCountOnLevel = getMedalsCountByLevel(_lev);
        return medalsCountOnLevel * 100.0f / maxMedalsCountOnLevel;
    }

    public static float getTotalCompletion() 
    {
        int maxMedalsCount = 0;
        int medalsCount = 0;
        
        for (int i = 0; i < LEVELS_COUNT; i++)
        {
            maxMedalsCount +=  getMaxMedalsCountByLevel(i);
            medalsCount += getMedalsCountByLevel(i);
        }
        
        return medalsCount * 100.0f / maxMedalsCount;
    }
    
    /// <summary>
    /// FREESTYLE_ALL is left out, so freestyle medals are counted once.
    /// </summary>
    private static int getMedalsCountByLevel(int _lev) { return getMedalsCountByLevelAndGame(_lev, GAME_TYPE.COLLECT_BIKE_LETTERS) + getMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_POINTS) 
                                                                                                          + getMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_TRICKS) + getMedalsCountByLevelAndGame(_lev, GAME_TYPE.PUMP_AND_TRACK) 
                                                                                                          + getMedalsCountByLevelAndGame(_lev, GAME_TYPE.RACE); }
                                    
    private static int getMaxMedalsCountByLevel(int _lev) { return getMaxMedalsCountByLevelAndGame(_lev, GAME_TYPE.COLLECT_BIKE_LETTERS) + getMaxMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_POINTS) 
                                                                                                  + getMaxMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_TRICKS) + getMaxMedalsCountByLevelAndGame(_lev, GAME_TYPE.PUMP_AND_TRACK) 
                                                                                                  + getMaxMedalsCountByLevelAndGame(_lev, GAME_TYPE.RACE); }    
                                                                                                  
    private static int getMaxMedalsCountByLevelAndGame(int _lev, GAME_TYPE _gt) { return getMiniGamesCountByLevel(_lev, _gt) * 3; }
                                                                                                                                                           
    private static int getMedalsCountByLevelAndGame(int _lev, GAME_TYPE _gt) 
    {
        // FREESTYLE_ALL has no keys of its own and sums the two freestyle types instead.
        if (_gt != GAME_TYPE.FREESTYLE_ALL) 
        {
            int medalsCount = 0;
            int miniGamesCount = getMiniGamesCountByLevel(_lev, _gt);
            for (int i = 0; i < miniGamesCount; i++) medalsCount += getMedal(_lev, _gt, i);
            return medalsCount;
        }
        else return  getMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_POINTS) + getMedalsCountByLevelAndGame(_lev, GAME_TYPE.FREESTYLE_TRICKS);
    }
                                                                                                                                                                                          
    private static int getMiniGamesCountByLevel(int _lev, GAME_TYPE _gt) 
    {
        int miniGamesCount = 0;
        switch(_gt)
        {
            case GAME_TYPE.RACE: miniGamesCount = raceGamesCount[_lev]; break;
            case GAME_TYPE.FREESTYLE_POINTS: miniGamesCount = freestylePointsGamesCount[_lev]; break;
            case GAME_TYPE.FREESTYLE_TRICKS: miniGamesCount = freestyleTLGamesCount[_lev]; break;
            case GAME_TYPE.PUMP_AND_TRACK: miniGamesCount = pumpandtrackGamesCount[_lev]; break;
            case GAME_TYPE.COLLECT_BIKE_LETTERS: miniGamesCount = collectGamesCount[_lev]; break;
            case GAME_TYPE.FREESTYLE_ALL: miniGamesCount = freestyleTLGamesCount[_lev] + freestylePointsGamesCount[_lev]; break;
        }
        return miniGamesCount;
    }
    
    /// <summary>
    /// Joins the prefix, level and game number with no separator, so RACE, level 1, game 2 gives
    /// "r12".
    /// </summary>
    public static string getMedalKey(int _lev, GAME_TYPE _gt, int _gameNb) { return getMedalPrefix(_gt) + _lev.ToString() + _gameNb.ToString(); }
                                                                         
    private static string getMedalPrefix(GAME_TYPE _gt) 
    {
        // FREESTYLE_ALL falls through with an empty prefix.
        string prefix = string.Empty;
        switch(_gt)
        {
            case GAME_TYPE.RACE: prefix = "r"; break;
            case GAME_TYPE.FREESTYLE_POINTS: prefix = "fp"; break;
            case GAME_TYPE.FREESTYLE_TRICKS: prefix = "ft"; break;
            case GAME_TYPE.PUMP_AND_TRACK: prefix = "pt"; break;
            case GAME_TYPE.COLLECT_BIKE_LETTERS: prefix = "c"; break;
        }
        return prefix;
    }    
    
    /// <summary>
    /// Reverses setLevelNumber: storing 2 gives (2 + 3) ^ 22 = 19, and reading gives (22 ^ 19) - 3
    /// = 2.
    /// </summary>
    public static int getLevelNb() { return (22 ^ levelNb) - 3; }
    public static void setLevelNumber(int l) { levelNb = (l + 3) ^ 22; }
    
    /// <summary>
    /// Level 0 is always unlocked; any other level counts as unlocked once PPEnc.getSPPI returns a
    /// nonzero value, its default being 0.
    /// </summary>
    public static bool isLevUnlocked(int lev) {if(lev==0)return true;return (PPEnc.getSPPI(89753 + lev, 0) == 0) ? false : true; } 
    
    public static void unlockLev(int lev) {PPEnc.setSPPI(89753 + lev, 1);}
    
    /// <summary>
    /// Subtracts p from the value read through CritV.ggmdbz and writes the remainder back only when
    /// it stays at or above zero (3000 and 2450 leave 550). It does not mark any level unlocked
    /// itself.
    /// </summary>
    public static bool tryToUnlockLevel(int p) 
    {
        int c = CritV.ggmdbz();
        if(c - p >= 0){
            c-=p;
            CritV.sgmdb(c);
            return true;
        }
        return false;
    }
    
    public static string getLevelName(int i) 
    {
        string r = string.Empty;
        switch(i) {
            case 0: r = "Esterel\nCote d'azur"; break;
            case 1: r = "Whistler Trails"; break;
            case 2: r = "Mega avalanche"; break;
            case 3: r = "Red Rocks Rampage"; break;
            default : r = string.Empty; break;
        }
        return r;
    }

    public static int getLevelPrice(int i) 
    {
        int r = 99999;
        switch(i) {
            case 0: r = 0; break;
            case 1: r = 2450; break;
            case 2: r = 4150; break;
            case 3: r = 8150; break;
            default : r = 999999; break;
        }
        return r;
    }

    public static Color getCompletionColor(float percent) 
    {
        // Three bands: up to 20, above 20 up to 90, and above 90.
        if(percent <= 20.0f) return new Color(0.8666667f, 0.14509805f, 0.14509805f);
        if(percent <= 90.0f) return new Color(0.99215686f, 0.627451f, 0.36862746f);
        return new Color(0.5686275f, 0.8f, 0.039215688f); 
    }

    /// <summary>
    /// Indices match getLevelName, so "Mega" is 2 and "RedRocks" is 3. Any other scene logs an
    /// error and returns -1.
    /// </summary>
    public static int getLevelValueByLoadedLevel() 
    {
        switch(Application.loadedLevelName) {
            case "Esterel": return 0;
            case "Whistler": return 1;
            case "RedRocks": return 3;
            case "Mega": return 2;
            default: 
                Debug.LogError ("Loaded level name not in enum"); 
                return -1; 
        }
    }
}

public enum TRICK
{
    NOHAND,
    SUPERMAN,
    NOTHING,
    BIGBROTHER,
    FLIP,
    MANUAL
};

public enum WheelType
{
    FORWARD,
    BACK
};

public enum SuspensionType
{
    FORWARD,
    BACK
};
