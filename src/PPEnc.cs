using UnityEngine;

/// <summary>
/// Stored ints, kept in PlayerPrefs under their number and saved at once.
/// </summary>
public static class PPEnc
{
    public static int getSPPI(int _key, int _default) { return PlayerPrefs.GetInt(_key.ToString(), _default); }

    public static void setSPPI(int _key, int _value) 
    {
        PlayerPrefs.SetInt(_key.ToString(), _value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A piece of the store key. This project holds none of that key, so the piece is empty.
    /// </summary>
    public static string gkkt() { return string.Empty; }
}
