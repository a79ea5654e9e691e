/*
 * Supplies per-level tuning values from two Inspector-filled tables. Each getter uses the low-end
 * table on devices reporting under 1900 MB of system memory, provided that table has an entry for
 * the current level. Otherwise it reads the normal table. Start also sends the device's memory
 * sizes and graphics threading flag to GameAnalytics as design events.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;

namespace WelviRa
{
	public class ProgressionManager : MonoBehaviour
	{
		public LevelProgression[] levelProgression;
		public LevelProgression[] lowEndLevelProgression;

		void Start()
		{
			GameAnalytics.NewDesignEvent("SystemInfo:systemMemorySize", SystemInfo.systemMemorySize);
			GameAnalytics.NewDesignEvent("SystemInfo:graphicsMemorySize", SystemInfo.graphicsMemorySize);
			if (SystemInfo.graphicsMultiThreaded)
			{
				// The boolean is sent as 1 or 0 because design events carry a numeric value.
				GameAnalytics.NewDesignEvent("SystemInfo:graphicsMultiThreaded", 1);
			}
			else
			{
				GameAnalytics.NewDesignEvent("SystemInfo:graphicsMultiThreaded", 0);
			}

		}

		public float GetPlayerCarHealth()
		{
			// Levels are 1-based, so level 3 reads index 2 and currentLevel must be at least 1.
			// For example, 1500 MB with currentLevel 4 and only 3 low-end entries falls back to
			// levelProgression[3], which must exist.
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].playerCarHealth;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].playerCarHealth;
			}
		}

		public float GetEnemyCarHealth()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].enemyCarHealth;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].enemyCarHealth;
			}
		}

		public int GetTotalNumOfCars()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].totalNumOfCars;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].totalNumOfCars;
			}
		}

		public int GetNumOfEnemies()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].noOfEnemies;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].noOfEnemies;
			}
		}

		public float GetAttackModeProbability()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].attackModeProbability;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].attackModeProbability;
			}
		}

		public float GetAttackPlayerProbability()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].attactPlayerProbability;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].attactPlayerProbability;
			}
		}

		public int GetNoOfPlayerRespawns()
		{
			if (SystemInfo.systemMemorySize < 1900 && UserPrefs.currentLevel <= lowEndLevelProgression.Length)
			{
				return lowEndLevelProgression[UserPrefs.currentLevel - 1].noOfPlayerRespawns;
			}
			else
			{
				return levelProgression[UserPrefs.currentLevel - 1].noOfPlayerRespawns;
			}
		}
	}

	/// <summary>
	/// Serializable so the arrays can be edited in the Inspector, with one entry per level.
	/// </summary>
	[System.Serializable]
	public class LevelProgression
	{
		public float playerCarHealth;
		public float enemyCarHealth;
		public int totalNumOfCars;
		public int noOfEnemies;
		public int noOfPlayerRespawns;
		public float attackModeProbability;
		public float attactPlayerProbability;
	}
}
