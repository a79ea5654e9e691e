// The city's story missions: each a prefab (MissionEntity) with its tasks and checkpoints, a start point in the city
// and its cut scenes. A new player gets missions 1, 4 and 3 started by themselves, in that order (ManagerOperations).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelviRa;

public static partial class Scenes
{
    static void Missions(ManagerOperations ops)
    {
        var missions = Node("MissionManager").AddComponent<MissionManager>();
        ops.missionManager = missions;
        missions.Phases = new Game_Phase[0];
        missions.levelMissionStartPoints = new GameObject[0];
        Node("MissionPrefabs", missions.transform, false);
        var cuts = Node("CutSceneManager").AddComponent<CutSceneManager>();
        cuts.CutScenes = new CutSceneEntity[0];
        Node("CutScenePrefabs", cuts.transform, false);

        // 1: the walk to the contact, with hints for the weapon and punch buttons and a closing cut scene. The hints are
        // city objects: each takes its HUD button's hint when woken, which the HUD hidden by the arrival would not allow.
        MissionEntity walk = Mission(missions, cuts, 1, "Meet your contact: reach the two marked points.", 2, 2);
        Transform hints = Node("Tutorials").transform;
        walk.TutorialToShowInMissionStart = Hint(hints, TutorialType.DRAWWEAPON, Hint(hints, TutorialType.MELEE_FIGHT, null));
        Checkpoints(walk, 1, 1);

        // 2: steal the red van and park it at the point, which stops the van and puts the player out; only the van's
        // delivery (the steal task) scores, not the point itself.
        MissionEntity steal = Mission(missions, cuts, 2, "Steal the red van and park it at the marked point.", 1, 1);
        steal.StartTask = Task(steal, Task_Type.STEAL_CAR, "Take the red van.", "Van delivered!");
        Car("RedVan", steal.MissionPropsAndCharacters.transform, -1, false, true).transform.localPosition = new Vector3(5, 0, 5);
        MissionPoint park = Checkpoints(steal, 0)[0];
        park.IsVehicleStop = park.ComeOutOfVehicle = true;
        park.gameObject.AddComponent<ParkingTask>().TargetVanName = "RedVan";

        // 3: kill the three gangsters within the time limit; they wait at their hideout until the player comes.
        MissionEntity kill = Mission(missions, cuts, 3, "Wipe out the gang at their hideout before time runs out.", 2, 1);
        MissionTask gang = kill.StartTask = Task(kill, Task_Type.KILL_GANGSTER, "Kill the three gangsters!", "The gang is finished!");
        gang.gameObject.AddComponent<TaskTimer>().Task_Time_Duration = new TimeDuration { Minutes = 2 };
        GameObject[] gangsters = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject g = Cop(kill.MissionPropsAndCharacters.transform);
            g.name = "Gangster" + i;
            g.transform.localPosition = new Vector3(0, 0, 23); // together at the hideout, just past its checkpoint
            g.tag = Constants.tagGangster;
            g.GetComponent<CharacterHealthManager>().healthType = HealthType.Enemy;
            g.GetComponent<CharacterAIControl>().AlertInStart = false;
            g.GetComponent<CharacterAIControl>().charBehavior = CharacterBehavior.shootAttack;
            g.SetActive(true);
            return g;
        }).ToArray();
        gang.TaskGangster = gangsters[0];
        gang.ExtraGangstersToKill = gangsters.Skip(1).ToArray();
        Checkpoints(kill, 1)[0].gameObject.AddComponent<EnemyTriggering>().enemies = gangsters.Select(g => g.GetComponent<CharacterAIControl>()).ToArray();

        // 4: paint the wall (hold Spray) at the first point; that opens the second, where the bomb is planted.
        MissionEntity spray = Mission(missions, cuts, 4, "Mark the rival gang's wall, then blow up their garage.", 2, 1);
        MissionTask paint = Task(spray, Task_Type.PAINT_GRAFFITTI, "Hold the spray button to paint the wall.", "Nice art!");
        paint.StopActionOnCompletion = true;
        paint.grafittiArt = Node("WallArt", spray.MissionPropsAndCharacters.transform).AddComponent<GrafittiArt>();
        Task(spray, Task_Type.PLANT_BOMB, "Plant the bomb at the garage.", "Boom!");
        MissionPoint[] spots = Checkpoints(spray, 0, 0);
        spots[0].Checkpoint_Task = paint;
        spots[0].EnableNextCheckPoint = false;
        spots[0].EnableNextCheckPointLater = true;
        spots[1].IsBombPoint = true;

        // 5: assemble the gun on the HUD.
        MissionEntity gun = Mission(missions, cuts, 5, "Get the parts together: assemble the gun.", 1, 1);
        gun.StartTask = Task(gun, Task_Type.ASSEMBLE_GUN, "Drag each part onto the gun.", "Gun assembled!");
        Checkpoints(gun);
        GunPuzzle(ops.HUD);
    }

    static MissionEntity Mission(MissionManager missions, CutSceneManager cuts, int index, string description, int requiredScore, int cutScenes)
    {
        var mission = Node("Mission" + index, missions.transform.Find("MissionPrefabs")).AddComponent<MissionEntity>();
        mission.MissionIndex = mission.MissionToLevelID = mission.MissionPhase = index;
        mission.MissionDescription = description;
        mission.RequiredScore = requiredScore;
        mission.AllTasks = new MissionTask[0];
        mission.NewMissionsToShowOnClearence = new MissionEntity[0];
        mission.MissionInstructions = new[] { "Follow the marker on the map." };
        mission.MissionPropsAndCharacters = Node("Props", mission.transform);
        mission.MissionStartPoint = Place("MissionStart", mission.transform, Vector3.zero);

        GameObject point = Node("Mission" + index + "Point", null);
        point.transform.position = new Vector3(10 * index, 0, 10);
        point.AddComponent<BoxCollider>().isTrigger = true;
        var start = point.AddComponent<MissionPoint>();
        start.IsStartPoint = true;
        start.ParentMission = mission;
        start.ObjectsToHide = new GameObject[0];
        missions.levelMissionStartPoints = missions.levelMissionStartPoints.Concat(new[] { point }).ToArray();

        // One shot per cut scene: the first opens the mission, a later one plays when the score or a task calls for it.
        var group = Node("Mission" + index + "CutScenes", cuts.transform.Find("CutScenePrefabs")).AddComponent<CutSceneGroup>();
        group.totalCameras = Enumerable.Range(0, cutScenes).Select(i =>
        {
            GameObject shot = Node("Shot" + i, group.transform, false);
            shot.AddComponent<Camera>();
            var camera = shot.AddComponent<CutSceneCamera>();
            camera.Duration = 2;
            return camera;
        }).ToArray();
        cuts.CutScenes = cuts.CutScenes.Concat(Enumerable.Range(0, cutScenes).Select(i => new CutSceneEntity
            { CutSceneHolder = group.gameObject, MissionIndex = index, CutSceneIndex = i, Name = "Level " + index + " CutScene " + i })).ToArray();
        return mission;
    }

    // The mission's checkpoints in order, the first shown from the start; each gives the next instruction and shows the next.
    static MissionPoint[] Checkpoints(MissionEntity mission, params int[] scores)
    {
        var manager = Node("Checkpoints", mission.transform).AddComponent<CheckPointsManager>();
        MissionPoint[] points = scores.Select((score, i) =>
        {
            GameObject go = Node("Checkpoint" + (i + 1), manager.transform, i == 0);
            go.transform.localPosition = new Vector3(0, 0, 20 * (i + 1));
            go.AddComponent<BoxCollider>().isTrigger = true;
            var point = go.AddComponent<MissionPoint>();
            point.Score = score;
            point.GiveNextInstruction = true;
            point.EnableNextCheckPoint = i < scores.Length - 1;
            point.ObjectsToHide = new GameObject[0];
            return point;
        }).ToArray();
        manager.Checkpoints = points.Select(p => p.gameObject).ToArray();
        Node("Targets", mission.transform).AddComponent<TargetsQueue>().MissionTargets = manager.Checkpoints;
        return points;
    }

    static MissionTask Task(MissionEntity mission, Task_Type type, string description, string done)
    {
        var task = Node(type.ToString(), mission.transform).AddComponent<MissionTask>();
        task.Task = type;
        task.TaskDescription = description;
        task.TaskCompletionDescription = done;
        task.TaskFailMessage = "Mission failed!";
        task.ExtraGangstersToKill = new GameObject[0];
        mission.AllTasks = mission.AllTasks.Concat(new[] { task }).ToArray();
        return task;
    }

    static TutorialEntity Hint(Transform parent, TutorialType type, TutorialEntity next)
    {
        var hint = Node(type + "Hint", parent).AddComponent<TutorialEntity>();
        hint.type = type;
        hint.TutorialAssets = new GameObject[1];
        hint.NextTutorial = next;
        return hint;
    }

    // Two parts, each dragged onto its slot; a hand hint shows until the first is in place.
    static void GunPuzzle(HUDMenuEventListner hud)
    {
        Transform game = hud.GunAssembleGame.transform;
        var puzzle = hud.GunAssembleGame.AddComponent<PuzzleGameHandler>();
        puzzle.TotalPieces = 2;
        puzzle.mode = PuzzleMode.ASSEMBLE_GUN;
        puzzle.Tutorial = Node("HandHint", game);
        foreach (string part in new[] { "Barrel", "Magazine" })
        {
            Ui<Image>(part + "Slot", game).gameObject.AddComponent<Collider2D>();
            var piece = Ui<Image>(part, game).gameObject.AddComponent<SpritePiece>();
            piece.gameObject.AddComponent<CanvasGroup>();
            piece.gameObject.AddComponent<Collider2D>();
            piece.puzzleHandler = puzzle;
            piece.TargetName = part + "Slot";
            piece.eventToCallOnPlacement = new UnityEngine.Events.UnityEvent();
        }
    }
}
