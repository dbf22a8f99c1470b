/// <summary>
/// Whether the sound effects play: the bike's and the trees'.
/// </summary>
public static class SoundManager
{
    public static bool isSoundFxEnabled = true;
}
