/*
 * Holds fixed game-balance numbers: starting health and power with their per-step increases, base
 * costs and cost multipliers, refill base prices with price steps, and three price-stepping powers
 * with their level thresholds.
 */
using UnityEngine;


public class SC
{
	/****Initial Stats and States ***/
	public const int INITIAL_HEALTH = 100;
	public const int HEALTH_STEP = 10;
	public const int HEALTH_BASE_COST = 100;
	public const float HEALTH_STEP_COST = 1.2f;
	
	public const int INITIAL_POWER = 100;
	public const int POWER_STEP = 5;
	public const int POWER_BASE_COST = 7;
	public const float POWER_STEP_COST = 1.15f;
	
	/***Refill Stats***/
	public const int BASE_PRICE_AIRSTRIKE = 11;
	public const int BASE_PRICE_LASER = 13;
	public const int BASE_PRICE_INVUL = 9;
	
	public const float INVUL_PRICE_STEP = 1.2f;
	public const float AIRSTRIKE_PRICE_STEP = 1.19f;
	public const float LASER_PRICE_STEP = 1.18f;
	
	public const int PRICE_STEPPING_POWER_PRIMARY = 2;
	public const int PRICE_STEPPING_POWER_INTERMEDIATE = 3;
	public const int PRICE_STEPPING_POWER_ADVANCED = 4;
	
	/// <summary>
	/// These level thresholds (1, 6, 12) equal STATCONSTANTS.LV_POWER_PRIMARY, INTERMEDIATE and
	/// ADVANCED.
	/// </summary>
	public const int P_LEVEL_1 = 1;
	public const int P_LEVEL_2 = 6;
	public const int P_LEVEL_3 = 12;
	
	public const int SPECIAL_POWER_STEP = 1;
}
