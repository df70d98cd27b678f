/*
 * Declares two int-returning callback delegates and five shared static string-to-int dictionaries.
 */
using System.Collections.Generic;

public delegate int CallBack_WinProc(int uMsg, int wParam, int lParam);
public delegate int CallBack_EnumWinProc(int hWnd, int lParam);
internal class LookupTables
{
    /// <summary>
    /// None has an initializer, so each stays null until assigned.
    /// </summary>
    internal static Dictionary<string, int> FirstLookup;
    internal static Dictionary<string, int> SecondLookup;
    internal static Dictionary<string, int> ThirdLookup;
    internal static Dictionary<string, int> FourthLookup;
    internal static Dictionary<string, int> FifthLookup;
}
