/*
 * A single lazily made Energy holds the energy and a time stamp in ticks. Load fills it from
 * PlayerPrefs, falling back to 100 and 0 when the keys are absent. The ticks go through a string
 * because PlayerPrefs keeps no 64-bit integers, and a stored string that is not a whole number
 * makes long.Parse throw.
 */
using UnityEngine;

/// <summary>
/// The player's energy, kept in PlayerPrefs by Save and read back by Load.
/// </summary>
public class Energy
{
    private static Energy instance;

    public int CurrentEnergy = 100;
    public long LastTimeStampTicks;

    /// <summary>
    /// Private, so GetInstance is the only way to get one.
    /// </summary>
    private Energy() { }

    public static Energy GetInstance()
    {
        if (instance == null)
            instance = new Energy();
        return instance;
    }

    public static void Load()
    {
        GetInstance().CurrentEnergy = PlayerPrefs.GetInt("CurrentEnergy", 100);
        GetInstance().LastTimeStampTicks = long.Parse(PlayerPrefs.GetString("LastTimeStampTicks", "0"));
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("CurrentEnergy", GetInstance().CurrentEnergy);
        PlayerPrefs.SetString("LastTimeStampTicks", GetInstance().LastTimeStampTicks.ToString());
    }
}
