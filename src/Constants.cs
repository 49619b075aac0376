/*
 * Shared game state lives in static fields that any script reads and writes for the whole run,
 * next to the enums and the tag lookups. Current_Scene starts at SPLASH, and HudScript switches it
 * to GAMEPLAY.
 */
using UnityEngine;

public class Constants
{
    // Damage of a laser "P_Explosion" and of an airstrike "A_Explosion".
    public static float LASER_DAMAGE = 50f, AIRSTRIKE_DAMAGE = 100f;

    public static int killBonus, killcount_shark1, KillCountSoldiers, totalSpawn, totalEnemies;
    public static string NEW_UNIT_NAME;
    public static bool isGameOver, isKillShot, isTutorialKillShot, isBossShark, isPlayerMoving, StoreFromMenu;
    public static Android_Scene Current_Scene = Android_Scene.SPLASH;

    public enum EnemyType { SOLDIER, VEHICLE, GROUNDGUN }
    public enum WeaponType { MachineGun, StraightBigMachineGun, FollowBigMachineGun, StraightRocket, FollowRocket }
    public enum Android_Scene { SPLASH, MENU, LEVELSELECT, STORE, LOADING, GAMEPLAY, LEVELFAILCOMPLETE }

    public static HudScript getHud()
    {
        // Throws a NullReferenceException when no active object is tagged Hud.
        return GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
    }

    public static GameObject getStore()
    {
        return GameObject.FindGameObjectWithTag("Store");
    }
}
