/*
 * Collects the game's stat and price tables together with the player-XP rules. Many arrays hold
 * one entry per gun. The static methods turn kill counts into XP and compute the XP a level needs
 * as (level + 1) squared times 100. They also raise the stored XP level through PreferenceManager,
 * reporting XP to the leaderboard when a level is gained.
 */
using System;
using UnityEngine;


public class STATCONSTANTS
{
	public const int POWER_REFILL_PRICE = 1;
	public const int HEALTH_REFILL_PRICE = 1;
	public const float MAX_POWER = 100f;
	public const float MAX_HEALTH = 100f;
	
	/*Target stats when Special is used to refils*/
	public const int PRIMARY_POWER = 33;
	public const int INTERMEDIATE_POWER = 66;
	public const int ADVANCED_POWER = 99;
	
	public const int LV_POWER_PRIMARY = 1;
	public const int LV_POWER_INTERMEDIATE = 6;
	public const int LV_POWER_ADVANCED = 12;
	
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;
	
	/// <summary>
	/// Kill bonus ranges per enemy type, passed as min and max to Methods.getRandomNumber, as
	/// EnemyCommandoScript does with the commander pair.
	/// </summary>
	public const int BONUS_COPTER_MIN = 17;
	public const int BONUS_COPTER_MAX = 20;
	
	public const int BONUS_SOLDIER_MIN = 5;
	public const int BONUS_SOLDIER_MAX = 7;
	
	public const int BONUS_TANK_MIN = 10;
	public const int BONUS_TANK_MAX = 16;
	
	public const int BONUS_COMANDER_MIN = 8;
	public const int BONUS_COMANDER_MAX = 12;
	
	public const int BONUS_LEVEL_COMPLETION = 2;
	public const int BONUS_GOOD_HEALTH = 2;
	public const int BONUS_BOSS_LEVEL = 4;
	
	public const int MIN_LIMIT = 500;
	public const int MAX_LIMIT = 700;
	public const float DIVIDER = 1000f;
	
	//Gun Stats
	public static readonly int[] gunCoinPrice = {0, 35, 76, 140, 250, 400, 650, 850};
	
	/// <summary>
	/// Only four entries, so only indices 0 to 3 are valid here, unlike the eight-entry gun tables.
	/// </summary>
	public static readonly float[] GunRateUpgrade =  {1,1.75f,2.5f,3.25f};
	public static readonly float[] GunRateBasePrice = {600f,800f,1200f,1400f,1600f,1800f,2000f,2200f};
	public static readonly float[] GunRatePriceStep = {310f,420f,535f,680f,790f,900f,1010f,1120f};
	public static readonly int[] GunLevelStep = {1,2,3,4,5,6,7,8};
	public static readonly string[] gunNames = {"Single Machine Gun","Double Machine Gun", "Vicker M2", "Double Barrel Ultimate", "Special Laser", "Special Mini","Special Launcher","Special ShotGun"};
	
	public static readonly string[] specialNames = {"Shield Life Time", "AirStrike Power", "Laser Damage"};
	
	/***RateOfFire starts here****/
	public const int BASE_GRENADE_GUN_RATE = 10;
	
	public static readonly float[] GunMinReloadTime = {1f,1f, 1f, 1f};
	public static readonly float[] GunMaxReloadTime = {5f, 5f, 5f, 5f}; //Min  and max will REMAIN SAME
	
	public static readonly float[] GunMinRateOfFire = {6f,12f,20f,28f,34f};
	public static readonly float[] GunMaxRateOfFire = {12f,20f,28f,34f,32f};
	
	public static readonly float[] GunRateOfFireBasePrice = {600f,800f,1200f,1400f};
	public static readonly float[] GunRateOfFirePriceStep = {310f,420f,535f,680f};
	
	public static readonly float rateOfFireStep = 0.25f;
	/*RATE OF FIRE ENDS HERE*/
	
	public const int BASE_RELOAD_MULTIPLIER = 100;
	
	/*****DAMAGE STARTS HERE***/
	
	public const int TOTAL_GUNS = 8;
	public static readonly float[] GunMinDamage = {6f,12f,20f,28f,34f,42f,50f,58f};
	public static readonly float[] GunMaxDamage = {12f,20f,28f,34f,42f,50f,58f,66f};
	public static readonly int[] GunDamageBasePrice = {250,800,2500,8500,11000,13500,16000,18500};
	public static readonly float[] GunDamagePriceStep = {1.5f,1.4f,1.3f,1.2f,1.1f,1.2f,1.2f,1.2f};
	
	public static readonly float damageStep = 0.25f;
	
	/*******DAMAGE ENDS HERE*****/
	
	/******CAPACITY STARTS HERE***/
	public static readonly int[] GunMinCapacity = {30,40,45,50,50,50,50,50};
	public static readonly int[] GunMaxCapacity = {60,80,90,100,100,100,100,100};
	
	public static readonly float[] GunCapacityBasePrice = {600f,800f,1200f,1400f};
	public static readonly float[] GunCapacityPriceStep = {310f,420f,535f,680f};	
	
	public static readonly int capacityStep = 1;
	/****CAPACITY ENDS HERE***/
	/*BASE STABILITY*/	
	
	public static readonly float TotalGunUpgrades = 10f;
	
	public static readonly float ShipBaseStability = 5f; //HighQuality
	public static readonly float ShipMinStability = 0.4f; //HighQuality
	public static readonly float ShipStabilityStep = 0.2f;
	public static readonly float ShipStabilityBasePrice = 500f;
	public static readonly float ShipStabilityPriceStep = 300f;
	
	/**********UNLOCK GUN**********/
	public static readonly int XP_PER_SIMPLEKILL = 10 ;
	public static readonly int XP_PER_HEADSHOT = 20 ;
	
	private static readonly int XP_MULTIPLIER = 100; //(LEVEL + 1 )^2 )* MULTIPLIER
	
	/// <summary>
	/// Unlock costs in XP and diamonds for four guns; index 0 is free.
	/// </summary>
	public static readonly int[] GunUnlockXp = {0, 1000, 1500, 2000};
	public static readonly int[] GunUnlockDiamonds = {0, 20, 30, 40};
	public static readonly int[] baseGunRate = {20,35,45,55};
	public static readonly int[] gunAttack = {6,10,16,24,32};
	public static void calculateAndSaveXp(int simpleKills, int headshots) {
		// Headshots count double: 3 simple kills and 2 headshots give 30 + 40 = 70 XP, which is
		// handed to PreferenceManager.updatePlayerXP.
		int totalXP = (simpleKills*XP_PER_SIMPLEKILL) + (headshots* XP_PER_HEADSHOT);
		PreferenceManager.updatePlayerXP(totalXP);
	}
	
	//(LEVEL + 1 )*(LEVEL + 1 )*MULTIPLIER
	public static int getCurrentMaxXp() {
		int level = PreferenceManager.getXpLevel();
		// Example: at stored level 2 this gives 3 * 3 * 100 = 900.
		int xp = (level + 1 )*(level + 1 )*XP_MULTIPLIER;
		return xp;
	}
	
	public static int getPrevMaxXp() {
		// Uses the level below, so level 2 gives 400 and level 0 gives 0.
		int level = PreferenceManager.getXpLevel() - 1;
		int xp = (level + 1 )*(level + 1 )*XP_MULTIPLIER;
		return xp;
	}
	
	public static bool updateXpLevel() {
		int currentXp = PreferenceManager.getPlayerXP();
		int xpMax = getCurrentMaxXp();
		// Raises the level by only one per call, even when XP passes several thresholds: at level
		// 1 (max 400) with 950 XP, one call reaches level 2, and a second call, now checked
		// against 900, reaches level 3.
		if (currentXp >= xpMax) {
			PreferenceManager.incrementXpLevel();
			// Each level gained also grants one coin, and total XP is then submitted to the XP
			// leaderboard.
			PreferenceManager.incrementPlayerCoins(1);
			
			PlayServicesManager.SubmitScore(PreferenceManager.getPlayerXP(), "LEADERBOARD_ID_XP_LEVEL");
			
			return true;
		}
		
		return false;
	}
}
