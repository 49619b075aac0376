/*
 * Wraps PlayerPrefs keys for progress, settings and counters. Booleans are stored as ints, and
 * only a stored 1 means true. Counters are updated by reading the stored value, adding to it and
 * writing it back, so an absent key counts as 0. The level number and the selected gun fall back
 * to 1 when nothing is stored.
 */
using UnityEngine;

public class PreferenceManager
{
    public const string LEVEL_NUMBER = "LevelNumber";

    static bool getBool(string key)
    {
        // Any other stored value, such as 2, reads false, and so does a missing key.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    static void setBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    static void addInt(string key, int amount)
    {
        // With 3 stored, addInt(key, 2) leaves 5; a negative amount lowers the total.
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
    }

    // Whether each unit has been announced once.
    public static bool IsEnemey1 { get { return getBool("IsEnemey1"); } set { setBool("IsEnemey1", value); } }
    public static bool IsEnemey2 { get { return getBool("IsEnemey2"); } set { setBool("IsEnemey2", value); } }
    public static bool IsEnemey3 { get { return getBool("IsEnemey3"); } set { setBool("IsEnemey3", value); } }
    public static bool IsEnemey4 { get { return getBool("IsEnemey4"); } set { setBool("IsEnemey4", value); } }
    public static bool IsEnemey5 { get { return getBool("IsEnemey5"); } set { setBool("IsEnemey5", value); } }
    public static bool IsEnemey6 { get { return getBool("IsEnemey6"); } set { setBool("IsEnemey6", value); } }
    public static bool IsEnemey7 { get { return getBool("IsEnemey7"); } set { setBool("IsEnemey7", value); } }

    public static bool HasLogIn { get { return getBool("HasLogIn"); } set { setBool("HasLogIn", value); } }

    public static int getLevelNumber()
    {
        // Returns 1 when no level was stored, which is also what Level.Build relies on when given
        // 0.
        return PlayerPrefs.GetInt(LEVEL_NUMBER, 1);
    }

    public static int getSelectedGun()
    {
        return PlayerPrefs.GetInt("SelectedGun", 1);
    }

    public static bool getGameTutorialShowin()
    {
        // Reads the same key that setGameTutorialShown writes.
        return getBool("GameTutorialShown");
    }

    public static void setGameTutorialShown()
    {
        // Only ever sets the flag to true.
        setBool("GameTutorialShown", true);
    }

    public static bool getStoreTutorialShown()
    {
        return getBool("StoreTutorialShown");
    }

    public static void IncBossKills()
    {
        addInt("BossKills", 1);
    }

    public static int GetBossKills()
    {
        return PlayerPrefs.GetInt("BossKills", 0);
    }

    /// <summary>
    /// Adds to the stored kill-shot total rather than replacing it.
    /// </summary>
    public static void upgradeKillShots(int killShots)
    {
        addInt("KillShots", killShots);
    }

    public static int getKillShots()
    {
        return PlayerPrefs.GetInt("KillShots", 0);
    }

    /// <summary>
    /// Adds to the stored XP total rather than replacing it.
    /// </summary>
    public static void updatePlayerXP(int xp)
    {
        addInt("PlayerXP", xp);
    }

    public static int getPlayerXP()
    {
        return PlayerPrefs.GetInt("PlayerXP", 0);
    }

    public static int getXpLevel()
    {
        // Starts at 0 and rises by one with each incrementXpLevel.
        return PlayerPrefs.GetInt("XpLevel", 0);
    }

    public static void incrementXpLevel()
    {
        addInt("XpLevel", 1);
    }

    public static void incrementPlayerCoins(int coins)
    {
        addInt("PlayerCoins", coins);
    }
}
