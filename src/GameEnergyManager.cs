/*
 * Lazily created singleton that changes the persisted Energy record. Each change loads it, edits
 * CurrentEnergy or LastTimeStampTicks, and saves it again.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// Singleton Class responsible for managing Energy functions
/// </summary>
public class GameEnergyManager {

    /// <summary>
    /// Subtracted once per level start through GameStatePersistenceManager.
    /// </summary>
    public static int PER_LEVEL_ENERGY_CONSUMPTION = 10;

    public static int ENERGY_LEVEL_INCREMENT = 2;


    private static GameEnergyManager INSTANCE;

    private GameEnergyManager() { }

    public static GameEnergyManager GetInstance() {
        if (INSTANCE == null) {
            INSTANCE = new GameEnergyManager();

        }

        return INSTANCE;
    }


    /// <summary>
    /// Loading first makes the subtraction apply to the stored value, not a stale in-memory one.
    /// </summary>
    public void ConsumeLevelEquivalentEnergy()
    {
        Energy.Load();
        Energy.GetInstance().CurrentEnergy -= PER_LEVEL_ENERGY_CONSUMPTION;
        Energy.Save();
    }


    public void UpdateTimeStamp() {
        Energy.Load();
        // Local time in 100-nanosecond ticks.
        Energy.GetInstance().LastTimeStampTicks = DateTime.Now.Ticks;
        Energy.Save();
    }

    /// <summary>
    /// Increment gameplay energy on successfull level efficiency
    /// </summary>
    public void EnergyIncrement()
    {
        Energy.Load();
        Energy.GetInstance().CurrentEnergy+= ENERGY_LEVEL_INCREMENT;
        Energy.Save();
    }

	#region GETTERS




    /// <summary>
    /// Reads without Load, so it returns whatever the in-memory instance currently holds.
    /// </summary>
    public int getCurrentEnergy()
    {
        return Energy.GetInstance().CurrentEnergy;
    }

	#endregion


}
