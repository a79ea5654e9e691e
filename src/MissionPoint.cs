/*
 * Trigger volume placed along a mission. When the player enters, it can plant a bomb, show a
 * tutorial, trigger enemies, hide objects and record itself as the current checkpoint; start
 * points also offer the mission through the HUD and make their ParentMission current. Once a
 * mission has started, it can advance to the next checkpoint, start its linked task, halt the
 * player's vehicle, empty it and award Score. Leaving the volume clears the checkpoint, withdraws
 * a start point's offer and pauses the linked task.
 */
using WelviRa;
using UnityEngine;

public class MissionPoint: MonoBehaviour {

	public TutorialEntity TutorialOnCurrentPoint;
	public MissionTask Checkpoint_Task;
	public bool IsStartPoint;
	public bool GiveNextInstruction;
	public GameObject BombToPlant;
	public bool IsBombPoint;
	public bool EnableNextCheckPoint;
	public bool EnableNextCheckPointLater;
	public bool IsVehicleStop;
	[Header ("Enable if you want player to get out of vehicle too!")]
	public bool ComeOutOfVehicle;
	public MissionEntity ParentMission;
	public int Score = 0;
	public GameObject LevelTrigger;
	public MiniMission[] checkpoints;
	public GameObject[] ObjectsToHide;
	/// <summary>
	/// Set once this point has advanced the checkpoint chain, so that OnDisable does not advance it
	/// a second time.
	/// </summary>
	bool Enabled;
	void Start () {
		
	}

	private void OnDisable()
	{
		// Deferred advance: it happens when the point is disabled, unless entering it already
		// advanced the chain.
		if (EnableNextCheckPointLater && !Enabled)
		{
			this.ParentMission.checkPointManager.NextCheckPoint ();
			Enabled = true;
		}
	}

	void OnTriggerEnter(Collider col)
	{
        DebugNew.Log("Somthing: "+col.gameObject);
		if (col.CompareTag("Player"))
		{
			if (IsBombPoint)
			{
				col.gameObject.GetComponent<PlayerActions>().PlantBomb();
				MissionManager.Instance.CurrentMission.MarkBombTaskCompleted(3f);
			}

			if (TutorialOnCurrentPoint != null)
			{
				TutorialOnCurrentPoint.Toggle_Tutorial(true);
				ManagerOperations.instance.ActiveTutorial = TutorialOnCurrentPoint;
			}

			if (GetComponent<EnemyTriggering>())
			{
				GetComponent<EnemyTriggering>().TriggerAll();
			}

			foreach (var t in ObjectsToHide)
			{
				t.SetActive(false);
			}

			ManagerOperations.instance.CurrentCheckpoint = transform;
			Debug.Log("Player");

			if (IsStartPoint)
			{
				ManagerOperations.instance.HUD.ShowMessage(ParentMission.MissionDescription, -100);
					
				MissionManager.Instance.CurrentMission = ParentMission;
				ManagerOperations.instance.HUD.MissionStartButton.SetActive (true);
			}
			else
			{
				if (GiveNextInstruction)
				{
					MissionManager.Instance.CurrentMission.GiveSuggestion();
				}
			}

			if (Constants.isMissionStarted)
			{
				if (EnableNextCheckPoint)
				{
					this.ParentMission.checkPointManager.NextCheckPoint ();
					Enabled = true;
				}
				if(Checkpoint_Task != null)
				{
					Checkpoint_Task.LinkedCheckpoint = gameObject;
					Checkpoint_Task.Start_Task();
				}
				if (IsVehicleStop)
				{
					if (ManagerOperations.instance.player.personMode != PersonMode.FreeWalk)
					{
						if (ManagerOperations.instance.player.carControl != null && ManagerOperations.instance.player.personMode == PersonMode.Drive)
						{
							ManagerOperations.instance.player.carControl.objectRigidbody.drag = 100;
						}
						if (ManagerOperations.instance.player.tankController != null)
						{
							ManagerOperations.instance.player.tankController.objectRigidbody.drag = 1000;
						}

						if (ComeOutOfVehicle)
						{
							Invoke("ExitVehicle", .5f);
						}

						// This runs at 0.4 seconds, before the 0.5 second exit, so the player is
						// still in the vehicle when it is checked.
						Invoke("CheckForStealCarTask", .4f);
					}
				}

				// Score is awarded only after the mission has started.
				ManagerOperations.instance.Inc_Score(Score);
			}

		}
	}




	void CheckForStealCarTask()
	{
		if (GetComponent<ParkingTask>())
		{
			if (ManagerOperations.instance.player.carControl != null && ManagerOperations.instance.player.personMode == PersonMode.Drive)
			{
				// Names must match exactly; a vehicle created with Instantiate carries Unity's
				// "(Clone)" suffix.
				if (ManagerOperations.instance.player.carControl.gameObject.name == GetComponent<ParkingTask>().TargetVanName)
				{
					MissionManager.Instance.CurrentMission.MarkStealingTaskCompleted();
				}
			}
			else
			{
				if (ManagerOperations.instance.player.tankController != null)
				{
					if (ManagerOperations.instance.player.tankController.gameObject.name == GetComponent<ParkingTask>().TargetVanName)
					{
						MissionManager.Instance.CurrentMission.MarkStealingTaskCompleted();
					}
				}
			}
		}
	}

	void ExitVehicle()
	{
		// The car is preferred; the tank is exited only when no car controller is set.
		if (ManagerOperations.instance.player.carControl != null)
		{
			ManagerOperations.instance.player.GetOutOfCar();
		}
		else
		{
			if (ManagerOperations.instance.player.tankController != null)
			{
				ManagerOperations.instance.player.GetOutOfTank();
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			ManagerOperations.instance.CurrentCheckpoint = null;
			// Only start points undo the mission offer made on entry.
			if (IsStartPoint)
			{
				MissionManager.Instance.CurrentMission = null;
				ManagerOperations.instance.HUD.HideMessagePanel();
				ManagerOperations.instance.HUD.MissionStartButton.SetActive (false);
			}

			if (Constants.isMissionStarted)
			{
				if(Checkpoint_Task != null)
				{
					Checkpoint_Task.Pause_Task();
				}
			}
		}
	}
}
