/*
 * Keeps the player's progress, cash, kits, health, looks and weapons in a PlayerData object saved
 * as JSON under persistentDataPath. PlayerDataController loads it lazily on the first read of
 * playerData. When the file is missing or cannot be parsed, it falls back to defaults copied from
 * its inspector WeaponsList. Start keeps the object alive across scenes and writes the data back
 * at once.
 */
using UnityEngine;
using System.IO;
using WelviRa;

	[System.Serializable]
	public class PlayerData
	{
		public int totalLevelMissionsCom;

		[SerializeField]
		public PlayerWeaponSerialized[] WeaponsList;

		[SerializeField]
		int currentBeardID;
		[SerializeField]
		int currentHairID;
		[SerializeField]
		float maxHealth = 200f;
		[SerializeField]
		int medicalKits = 1;
		/// <summary>
		/// This is used when no save file exists; SetPlayerCash adds to it, so a negative value
		/// spends.
		/// </summary>
		[SerializeField]
		long totalCash = 1000;
		
		public int currentLevel = 1;
		public int lastCompletedMission = 1;

		public int totalEquippedWeapons = 1; 

		public void SetPlayerCash(long value)
		{
			totalCash += value;
			if (ManagerOperations.instance != null)
				ManagerOperations.instance.HUD.UpdateCoinText();
		}

		public long GetPlayerCash()
		{
			return totalCash;
		}

		public void SetPlayerMedicalKits(int value)
		{
			medicalKits += value;
			if (ManagerOperations.instance != null)
			ManagerOperations.instance.HUD.UpdateHealthKitsText();
		}

		public int GetPlayerMedicalKits()
		{
			return medicalKits;
		}
		
		/// <summary>
		/// isAdd adds, otherwise replaces: from 200, adding 50 gives 250, while setting 50 gives
		/// 50.
		/// </summary>
		public void SetPlayerMaxHealth(int value, bool isAdd)
		{
			if (isAdd)
			{
				maxHealth += value;
			}
			else
			{
				maxHealth = value;
			}
		}

		public float GetPlayerMaxHealth()
		{
			return maxHealth;
		}

		public void SetPlayerHairStyle(int value)
		{
			currentHairID = value;
		}

		public int GetPlayerHairStyle()
		{
			return currentHairID;
		}

		public void SetPlayerBeardStyle(int value)
		{
			currentBeardID = value;
		}

		public int GetPlayerBeardStyle()
		{
			return currentBeardID;
		}
	}

	public class PlayerDataController : SingeltonBase  <PlayerDataController> 
	{
		
		//testing values 
		public PlayerWeapon[] WeaponsList;
		public int currentWeaponID;
		public int currentVehicleID;

		[HideInInspector]
		PlayerData data=new PlayerData();
		bool isLoaded;
		// Loaded on first use, so readers before Start see the saved data.
		public PlayerData playerData { get { if (!isLoaded) Load(); return data; } }

		[System.Serializable]
		public enum WEAPON_STATE
		{
			LOCKED,
			UNLOCKED,
			EQUIPED
		}

		/// <summary>
		/// Appended to Application.persistentDataPath; the leading slash supplies the path
		/// separator.
		/// </summary>
		const string DataFileName = "/playerdata.dat";

		void Start()
		{
			DontDestroyOnLoad (gameObject);
			// Writing right after the load creates the file on first run with the default data.
			Save();
		}
		void SetDefaultData()
		{
			playerData.WeaponsList=new PlayerWeaponSerialized[WeaponsList.Length];
			for (int i = 0; i < WeaponsList.Length; i++)
			{
				playerData.WeaponsList[i]=new PlayerWeaponSerialized();
				playerData.WeaponsList[i].capacity = WeaponsList[i].capacity;
				playerData.WeaponsList[i].damage = WeaponsList[i].damage;
				playerData.WeaponsList[i].fireRate = WeaponsList[i].fireRate;
				playerData.WeaponsList[i].weaponState = WeaponsList[i].weaponState;
				playerData.WeaponsList[i].id = WeaponsList[i].id;
				playerData.WeaponsList[i].name = WeaponsList[i].name;
				playerData.WeaponsList[i].price = WeaponsList[i].price;
				playerData.WeaponsList[i].accuracy = WeaponsList[i].accuracy;
				playerData.WeaponsList[i].reloadTime = WeaponsList[i].reloadTime;
				playerData.WeaponsList[i].totalBullets = WeaponsList[i].totalBullets;
			}
		}
		void ExportData()
		{

		}
		void ImportData()
		{
			
		}

		void RestoreData()
		{
			ImportData();
		}

		//File Saving and Loading.
		public void Save()
		{
			string json = JsonUtility.ToJson(playerData);
			File.WriteAllText(Application.persistentDataPath + DataFileName, json);
		}

		public void Load()
		{
			// Set before anything else so that SetDefaultData, which reads playerData, does not
			// call Load again.
			isLoaded = true;
			if(File.Exists(Application.persistentDataPath + DataFileName))
			{
				PlayerData loaded = null;
				try
				{
					loaded = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + DataFileName));
				}
				catch (System.ArgumentException)
				{
				}
				if (loaded != null)
				{
					data = loaded;
					RestoreData();
				}
				else
				{
					SetDefaultData();
				}
			}
			else
			{
				SetDefaultData();
			}
		}
	}
