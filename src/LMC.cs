/// <summary>
/// Holds the shared count of enemy units remaining that updateHUD displays.
/// </summary>
public class LMC
{
    public static int g_enemyUnitsRemaining;
}
