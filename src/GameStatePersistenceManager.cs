using UnityEngine;

/// <summary>
/// This class is observer for various system generated gameplay callbacks.
/// It Persists game state and global Data (Infrastructure related to gameAfter Each Game Change).
/// </summary>
public class GameStatePersistenceManager  {


    static GameEnergyManager GameEnergyManagerInstance;

    #region IMPLEMENTED OBSERVER PATTERN

    /// <summary>
    /// Resolves the energy singleton once, when the class is first used.
    /// </summary>
    static GameStatePersistenceManager() {
        GameEnergyManagerInstance = GameEnergyManager.GetInstance();
    }

    /// <summary>
    /// Each level start costs PER_LEVEL_ENERGY_CONSUMPTION energy.
    /// </summary>
    public static void LevelStartCallbackFunction() {
        GameEnergyManagerInstance.ConsumeLevelEquivalentEnergy();
    }



    #endregion



}
