/// <summary>
/// The coin balance, kept with PPEnc. It reads -1 until the welcome bonus is granted.
/// </summary>
public static class CritV
{
    private const int BALANCE_KEY = 65000;

    public static int ggmdb() { return PPEnc.getSPPI(BALANCE_KEY, -1); }

    /// <summary>
    /// The balance, with 0 for the -1 that stands before the welcome bonus.
    /// </summary>
    public static int ggmdbz() { int balance = ggmdb(); return balance == -1 ? 0 : balance; }

    public static void sgmdb(int _balance) { PPEnc.setSPPI(BALANCE_KEY, _balance); }

    /// <summary>
    /// A piece of the store key. This project holds none of that key, so the piece is empty.
    /// </summary>
    public static string gvn() { return string.Empty; }
}
