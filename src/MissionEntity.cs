/*
 * Holds one mission's setup and drives its start. StartMissionLoop locks the camera, records the
 * mission index in Constants, spawns cutscenes, fades, moves the player to MissionStartPoint and
 * then, after a delay, plays the first cutscene. CheckForNextCutScene plays each further cutscene
 * and, once none remain, calls StartMissionGameplay, which starts the tasks, shows the tutorial
 * and first instruction and turns the props on. The task queries forward to every MissionTask in
 * AllTasks, and Start points each checkpoint's MissionPoint back at this mission so its triggers
 * can reach it.
 */
using WelviRa;
using UnityEngine;

public class MissionEntity : UnityBase {

	public bool HasStartCutScene = true;
	public int MissionToLevelID = 1;
	public int MissionIndex = 1;
	public int MissionPhase = 1;

	public TutorialEntity TutorialToShowInMissionStart;

	public string MissionDescription = "Jaaa 2 Chawan Phar k leya";
	public int RequiredScore = 1;
	[Header("All Mission Tasks")]
	public MissionTask[] AllTasks;
	[Header("Assign if mission starts from Task")]
	public MissionTask StartTask;
	/// <summary>
	/// Both this and checkPointManager are filled in Start from the same child search; MissionPoint
	/// advances checkpoints through checkPointManager, while the linking loop in Start reads this
	/// one.
	/// </summary>
	public CheckPointsManager checkpointsManager;
	public GameObject MissionPropsAndCharacters;
	public CheckPointsManager checkPointManager;
	public TargetsQueue MissionTargetPoints;
	public MissionTask currentTask;

	public MissionEntity[] NewMissionsToShowOnClearence;
	public bool UseEulerAngles = false;
	public Transform MissionStartPoint;

	public string[] MissionInstructions;
	public int CurrentMissionIndex = 0;
	/// <summary>
	/// Position in MissionInstructions for the next GiveSuggestion call; it wraps back to zero
	/// after the last entry.
	/// </summary>
	int dialogueIndex = 0;

	private void Start()
	{
        MissionPropsAndCharacters.SetActive( false );
		checkPointManager = GetComponentInChildren <CheckPointsManager>();
		MissionTargetPoints = GetComponentInChildren<TargetsQueue>();
		checkpointsManager = GetComponentInChildren <CheckPointsManager>();
		foreach (var checkPoint in checkpointsManager.Checkpoints)
		{
			if (checkPoint.GetComponent<MissionPoint>())
			{
				checkPoint.GetComponent<MissionPoint>().ParentMission =this;
			}
		}
	}

	public  void MarkStealingTaskCompleted()
	{
		foreach (var t in AllTasks)
		{
			if (t.IsStealingCarTask())
			{
				t.MarkTaskCompleted();
			}
		}
	}	
	public  void MarkBombTaskCompleted(float WaitTime=0)
	{
		foreach (var t in AllTasks)
		{
			if (t.IsBombPlantingTask())
			{
				t.MarkTaskCompleted(WaitTime);
			}
		}
	}

	public bool IsTaskGangster(GameObject gangster)
	{
		foreach (var t in AllTasks)
		{
			if (t.IsTaskGangster(gangster))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Every task that owns the gangster receives the score, so a gangster shared by two tasks
	/// counts for both.
	/// </summary>
	public void CheckTaskCompletion(GameObject gangster,int Score = 1)
	{
		foreach (var t in AllTasks)
		{
			if (t.IsTaskGangster(gangster))
			{
				t.CheckTaskCompletion(Score);
			}
		}
	}

	public bool IsStealingCarTask()
	{
		foreach (var t in AllTasks)
		{
			if (t.IsStealingCarTask())
			{
				return true;
			}
		}
		return false;
	}

	public void GiveSuggestion()
	{
		// With no instructions there is nothing to show, and the modulo below would otherwise
		// divide by zero.
		if (MissionInstructions.Length <= 0)
		{
			return;
		}
		ManagerOperations.instance.HUD.ShowMessage(MissionInstructions[dialogueIndex], -100);
		dialogueIndex++;
		// Cycles the index: with three instructions, successive calls show entries 0, 1, 2, then 0
		// again.
		dialogueIndex %= MissionInstructions.Length;
	}

	public void StartMissionLoop()
	{
		ManagerOperations.instance.StuntsTrigger.SetActive(false);

		GAManager.Instance.LogDesignEvent("Gameplay:Mission"+MissionToLevelID+":Selected");
		ManagerOperations.instance.LockCam();

		// StartNextLoop and CheckForNextCutScene read this index from Constants to pick the
		// cutscene.
		Constants.CurrentMissionIndex = MissionIndex;
		Constants.isMissionStarted = true;
		if (!CutSceneManager.Instance)
		{
			CutSceneManager.Instance = FindObjectOfType <CutSceneManager>();
		}
		CutSceneManager.Instance.SpawnCutScenes();

		MissionManager.Instance.HideAllOtherMissionsExcept(this);
		FadeInFadeOut.instance.FadeOut();

		ManagerOperations.instance.player.transform.position = MissionStartPoint.position;
		if (UseEulerAngles)
		{
			ManagerOperations.instance.player.transform.eulerAngles = MissionStartPoint.transform.eulerAngles;
		}

		ManagerOperations.instance.HUD.MissionStartButton.SetActive(false);
		MissionManager.Instance.currentMissionId = CurrentMissionIndex;

		// The first cutscene is requested through Invoke with a 1.5 argument, after the fade and
		// teleport above.
		Invoke(StartNextLoop, 1.5f);
	}

	void StartNextLoop()
	{
		// When no cutscene exists this does nothing; only CheckForNextCutScene falls through to
		// StartMissionGameplay.
		if (CutSceneManager.Instance.HasNextCutScene())
		{
			DebugNew.Log("Has Camera: " + Constants.CurrentMissionIndex);
			CutSceneEntity cse = CutSceneManager.Instance.GetCutScene(Constants.CurrentMissionIndex, Constants.CurrentCutSceneIndex);
			CutSceneManager.Instance.ProcessCutSceneCamera(cse);
		}
	}


	public void StartMissionGameplay()
	{
		GAManager.Instance.LogDesignEvent("Gameplay:Mission" + MissionToLevelID + ":Started");
		if (!ManagerOperations.instance.HUD.hudPanel.activeSelf)
			ManagerOperations.instance.HUD.hudPanel.SetActive( true );
		ManagerOperations.instance.MainCamera.SetActive(true);
		ManagerOperations.instance.ReleaseCam();

		if (StartTask)
		{
			StartTask.Start_Task();
		}
		foreach (var t in AllTasks)
		{
			if (t.StartInstantly)
			{
				t.Start_Task();
			}
		}
		if (TutorialToShowInMissionStart != null)
		{
			TutorialToShowInMissionStart.Toggle_Tutorial(true);
		}
		GiveSuggestion();
        MissionPropsAndCharacters.SetActive( true );
	}

	void FadeOut()
	{
		FadeInFadeOut.instance.FadeIn();
	}

	public void CheckForNextCutScene()
	{
		if (CutSceneManager.Instance.HasNextCutScene())
		{
			CutSceneManager.Instance.ProcessCutSceneCamera(
				CutSceneManager.Instance.GetCutScene(
					Constants.CurrentMissionIndex, 
					Constants.CurrentCutSceneIndex));
		}
		else
		{
			StartMissionGameplay();
		}
	}
}
