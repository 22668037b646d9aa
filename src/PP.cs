/// <summary>
/// PlayerPrefs keys shared by the menu and the gameplay scripts.
/// </summary>
public class PP
{
    public const string soundPrefs = "soprefs";
    public const string musicPrefs = "muprefs";
    public const string CashPrefs = "caprefs";
    public const string UnlockedLevelPrefs = "unlelePrefs";
    public const string LevelToLoadPrefs = "letoloPrefs";
}
