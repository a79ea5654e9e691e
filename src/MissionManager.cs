/*
 * Decides at scene start which game phases and mission start points are visible. It starts a
 * mission by cloning that mission's MissionEntity at a fixed world position and handing control to
 * the clone's StartMissionLoop. When Constants.isTaskAssigned is set, every phase is hidden and
 * the start points keep their scene state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

[System.Serializable]
public class Game_Phase
{
	public GameObject Phase;
	/// <summary>
	/// The phase is shown once UserPrefs.ClearedMissions reaches this value: with 2 cleared, a
	/// phase set to 3 stays hidden.
	/// </summary>
	public int EnableAfterMission;
}
public class MissionManager : MonoBehaviour
{

	public static MissionManager Instance;

	public Game_Phase[] Phases;

	public int currentMissionId;
	public int currentPlayerLevel;
	public int totalLevelMissionsCom;

	public GameObject[] levelMissionStartPoints;

	public MissionEntity CurrentMission;
	public GameObject CurrentMissionObject;

	Vector3 Position = new Vector3(542.1242f, 216.8861f, -86.71227f);
	void Start () {
		Instance = this;

		if(Constants.isTaskAssigned)
		{
			for (int i = 0; i < Phases.Length; i++)
			{
				Phases[i].Phase.SetActive(false);
			}
		}
		else
		{
			for (int i = 0; i < Phases.Length; i++)
			{
				Phases[i].Phase.SetActive(UserPrefs.ClearedMissions >= Phases[i].EnableAfterMission);
			}	

			for (int i = 0; i < levelMissionStartPoints.Length; i++)
			{
				// Reads ParentMission, so it must already be set, either in the inspector or by
				// the mission's Start having run first.
				MissionEntity me = levelMissionStartPoints[i].GetComponent<MissionPoint>().ParentMission;
				levelMissionStartPoints[i].gameObject.SetActive(!UserPrefs.IsMissionCleared(me.MissionIndex));
			}
		}
	}

	public void AutoStartLevel(int LevelIndex)
	{
		for (int i = 0; i < levelMissionStartPoints.Length; i++)
		{
			MissionEntity me = levelMissionStartPoints[i].GetComponent<MissionPoint>().ParentMission;
			// Every start point with a matching index starts its own mission copy.
			if (me.MissionIndex == LevelIndex)
			{
				StartMission(me, levelMissionStartPoints[i]);
			}
		}
	}

	public void HideAllPoints()
	{
		foreach (var t in levelMissionStartPoints)
		{
			t.SetActive(false);
		}
	} 


	public void StartMission(MissionEntity me, GameObject StartPoint)
	{
		CurrentMissionObject = Instantiate(me.gameObject, Position, Quaternion.identity);

		StartPoint.SetActive(false);
		HideAllPoints();

		CurrentMission = null;
		// From here on CurrentMission is the clone, not the object passed in.
		CurrentMission = CurrentMissionObject.GetComponent<MissionEntity>();
		CurrentMission.StartMissionLoop();
	}

	public void StartCurrentlyHighlightedMission()
	{
		StartMission(CurrentMission, ManagerOperations.instance.CurrentCheckpoint.gameObject);
	}


	public void HideAllOtherMissionsExcept(MissionEntity mission)
	{
	}
}
