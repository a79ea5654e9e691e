using UnityEngine;
using WelviRa;

/// <summary>
/// One step of a mission. It counts down subTasksToDo, awards Task_Score and may fail or complete
/// the level.
/// </summary>
public class MissionTask : UnityBase
{
    public Task_Type Task;

    public GameObject ObjectToPlace;

    public int Task_Score = 1;

    /// <summary>
    /// Task Description to be shown in the task (Show Pop Up with Post Shown)
    /// </summary>
    public string TaskDescription;

    /// <summary>
    /// Description of the Task when it is completed (shown as a HUD message)
    /// </summary>
    public string TaskCompletionDescription;

    /// <summary>
    /// Description of the Task if it is failed (shown as a HUD message)
    /// </summary>    
    public string TaskFailMessage;

    public bool HasCutSceneInStart, HasCutSceneInEnd;

    /// <summary>
    /// Whether the task to be done should be started instantly after the mission Start / or wait 
    /// for something to be passed in order to complete the task "Assemble Gun!"
    /// </summary>
    public bool StartInstantly;

    public bool IsLevelCompleteTask;

    public bool StopActionOnCompletion;

    public float WaitBeforeStoppingAction = 0f;

    /// <summary>
    /// Whether Police Alert occurs in the Start of the Mission
    /// </summary>
    public bool AlertPoliceInStart;

    /// <summary>
    /// IS alert police to be invoked on Task Completion??
    /// </summary>
    public bool AlertPoliceAtTaskEnd;    
    
    [Header("Grafitti Task Stuff")]
    public GrafittiArt grafittiArt;

    [Header("Gangster Task Stuff")]
    public GameObject TaskGangster;

    public GameObject[] ExtraGangstersToKill;

    [HideInInspector]
    public GameObject LinkedCheckpoint;

    public bool IsTaskStarted = false;

    /// <summary>
    /// A Task Completes when subTasksToDo gets to zero.
    /// </summary>
    [SerializeField]
    private int subTasksToDo;
                
    void Start()
    {
        if (grafittiArt != null)
        {
            grafittiArt.task = this;
        }

        // Kill tasks need one kill for TaskGangster plus one per extra gangster, so two extras
        // give 3. Other task types keep the serialized count.
        if (Task == Task_Type.KILL_GANGSTER)
        {
            // Main enemy gangster.
            subTasksToDo++;

            foreach (var item in ExtraGangstersToKill)
            {
                subTasksToDo++;
            }
        }
    }

    public bool IsBombPlantingTask()
    {
        return Task == Task_Type.PLANT_BOMB;
    }

    public bool IsStealingCarTask()
    {
        return Task == Task_Type.STEAL_CAR;
    }

    /// <summary>
    /// Matches the main gangster or any entry in ExtraGangstersToKill.
    /// </summary>
    public bool IsTaskGangster(GameObject gangster)
    {
        if (gangster == TaskGangster)
        {
            return true;
        }

        else
        {
            foreach (var item in ExtraGangstersToKill)
            {
                if (item == gangster)
                    return true;
            }

            return false;
        }        
    }

    /// <summary>
    /// With 3 left and 2 kills, 1 is left. Completion fires at zero or below, so overshooting still
    /// completes.
    /// </summary>
    public void CheckTaskCompletion(int addToKilledOnes)
    {
        subTasksToDo -= addToKilledOnes;

        if (subTasksToDo <= 0)
        {
            MarkTaskCompleted();
        }
    }

    /// <summary>
    /// Setup runs only on the first call: timer, police alert, description and start cut scene.
    /// Later calls only resume the task.
    /// </summary>
    public void Start_Task()
    {
        if (!IsTaskStarted)
        {
            if (GetComponent<TaskTimer>())
            {
                GetComponent<TaskTimer>().StartTime_Scale();
            }

            if (AlertPoliceInStart)
            {
                PoliceStation.instance.AlertPoliceNew(1, false);
            }

            // An empty description shows no message.
            if (TaskDescription != string.Empty)
            {
                ManagerOperations.instance.HUD.ShowMessage(TaskDescription, -100.0f); 
            }

            if (HasCutSceneInStart)
            {
                // The delay below reads the duration of CutSceneManager's currentCutScene as it
                // stands after this call.
                MissionManager.Instance.CurrentMission.CheckForNextCutScene();

                Invoke(new UnityBase.Task(StartTaskGameplay), CutSceneManager.Instance.currentCutScene.Duration);
            }

            else
            {
                StartTaskGameplay();
            }
        }

        else
        {
            //Task is already started...
            Resume_Task();
        }
    }

    /// <summary>
    /// Failing the level waits one second after the fail message is shown.
    /// </summary>
    public void FailedTask()
    {
        ManagerOperations.instance.HUD.ShowMessage(TaskFailMessage, -100.0f);

        Invoke("FailLevel", 1.0f);
    }

    void FailLevel()
    {
        ManagerOperations.instance.LevelFail();
    }

    /// <summary>
    /// IsTaskStarted is set here, not in Start_Task, so it stays false for the whole start cut
    /// scene.
    /// </summary>
    void StartTaskGameplay()
    {
        Process_Assigned_Task();

        IsTaskStarted = true;
    }

    /// <summary>
    /// This method will be called when pausing the game.
    /// </summary>
    public void Pause_Task()
    {
        switch (Task)
        {
            case Task_Type.PAINT_GRAFFITTI:
                De_Process_Assigned_Task();
                break;
            case Task_Type.PLANT_BOMB:
                break;
        }
    }

    /// <summary>
    /// Undoes the HUD changes Process_Assigned_Task makes for graffiti and gun assembly.
    /// </summary>
    public void De_Process_Assigned_Task()
    {
        switch (Task)
        {
            case Task_Type.PAINT_GRAFFITTI:
                Toggle_Grafitti_Art(false);
                break;
            
            case Task_Type.ASSEMBLE_GUN:
                ManagerOperations.instance.HUD.GunAssembleGame.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The player's grafitti_art points at this art only while the button is on, and is null when
    /// it is off.
    /// </summary>
    void Toggle_Grafitti_Art(bool show)
    {
        ManagerOperations.instance.HUD.UnRegisterButton();

        ManagerOperations.instance.HUD.GraffittiButton.SetActive(show);

        if (grafittiArt != null)
        {
            var actions = ManagerOperations.instance.player.playerActions;
            actions.grafitti_art = show ? grafittiArt : null;
        }
    }

    /// <summary>
    /// Makes this the current mission's task. It falls back to FindObjectOfType when Instance is
    /// unset. Failures are only logged with the object name, so the mini-game switch below still
    /// runs.
    /// </summary>
    public void Process_Assigned_Task()
    {
        if (MissionManager.Instance)
        {
            try
            {
                MissionManager.Instance.CurrentMission.currentTask = this;
            }
            catch (System.Exception E)
            {
                Debug.LogError("Error is for the gameObject: " + gameObject.name);
            }
        }
        else
        {
            //Try finding it first.
            try
            {
                var missionManager = FindObjectOfType<MissionManager>();
                missionManager.CurrentMission.currentTask = this;
            }
            catch (System.Exception E)
            {
                Debug.LogError("Error is for the gameObject: " + gameObject.name);
            }
        }

        switch (Task)
        {                 
            case Task_Type.PAINT_GRAFFITTI:
                Toggle_Grafitti_Art(true);
                break;
            
            case Task_Type.ASSEMBLE_GUN:
                ManagerOperations.instance.HUD.GunAssembleGame.SetActive(true);
                break;
        }
    }

    public void Resume_Task()
    {
        Process_Assigned_Task();
    }

    void StopOnCompletion()
    {
        if (StopActionOnCompletion)
        {
            De_Process_Assigned_Task();
        }
    }

    /// <summary>
    /// Stops the timer now and runs the full completion after delay seconds.
    /// </summary>
    public void MarkTaskCompleted(float delay)
    {
        if (GetComponent<TaskTimer>())
        {
            GetComponent<TaskTimer>().StopTime();
        }

        Invoke(new UnityBase.Task(MarkTaskCompleted), delay);
    }

    public void MarkTaskCompleted()
    {
        if (GetComponent<TaskTimer>())
        {
            GetComponent<TaskTimer>().StopTime();
        }

        // The teardown is delayed by WaitBeforeStoppingAction, so the score, message, alert and
        // cut scene below happen first.
        Invoke(new UnityBase.Task(StopOnCompletion), WaitBeforeStoppingAction);

        if (LinkedCheckpoint)
        {
            LinkedCheckpoint.SetActive(false);
        }

        ManagerOperations.instance.Inc_Score(Task_Score);

        Debug.Log("Task Completed");

        ManagerOperations.instance.HUD.ShowMessage(TaskCompletionDescription, -100.0f); 

        if (AlertPoliceAtTaskEnd)
        {
            PoliceStation.instance.AlertPoliceNew(1, false);            
        }

        if (HasCutSceneInEnd)
        {
            MissionManager.Instance.CurrentMission.CheckForNextCutScene();
        }

        // Level completion runs last, after score and cut scene handling.
        if (IsLevelCompleteTask)
        {
            ManagerOperations.instance.LevelComplete();
        }
    }
}
