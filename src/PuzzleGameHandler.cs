/*
 * Counts puzzle pieces as they are placed. It hides the tutorial after ScoreForTutorial pieces
 * and, at TotalPieces, optionally closes the puzzle, completes the mission's current task and
 * fires Event.
 */
using UnityEngine;
using UnityEngine.Events;

public class PuzzleGameHandler : MonoBehaviour {

	public bool IsEngineGame;
	public GameObject Tutorial;
	public float ScoreForTutorial = 1;
	public int TotalPieces = 6;
	[SerializeField]
	private int FixedPieces;
	public bool IsLevelCompleteTask = true;
	public PuzzleMode mode;
	public bool CallEvent = false;
	public UnityEvent Event;

	public void Inc_Fixed_Piece()
	{
		FixedPieces ++;
		if (FixedPieces >= ScoreForTutorial && Tutorial.activeSelf)
		{
			Tutorial.SetActive(false);
		}
		// Because the test uses >=, any placement past TotalPieces repeats the completion steps.
		if (FixedPieces >= TotalPieces)
		{
			Debug.Log("Completed");
			if (IsLevelCompleteTask)
			{
				Invoke("Hide", .6f);
				Invoke("MarkCompleted", 1f);
			}
			if (CallEvent)
			{
				Event.Invoke();
			}
		}
	}

	void MarkCompleted()
	{
		// Only an ASSEMBLE_GUN task is completed; any other current task is left alone.
		if (MissionManager.Instance.CurrentMission.currentTask.Task ==  Task_Type.ASSEMBLE_GUN)
		{
			MissionManager.Instance.CurrentMission.currentTask.MarkTaskCompleted();
		}
	}

	void Hide()
	{
		switch (mode)
		{
			case PuzzleMode.ASSEMBLE_GUN:
				{
					WelviRa.ManagerOperations.instance.HUD.GunAssembleGame.SetActive(false);
				}
				break;	
		}
	}
}
