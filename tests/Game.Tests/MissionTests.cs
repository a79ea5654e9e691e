/*
 * Plays the city's story missions end to end by acting as the player. Each test seeds cleared
 * missions in UserPrefs and builds the city. It then sends trigger messages to mission points and
 * calls HUD button handlers directly, advancing the simulated clock with Host.Run and Host.Step
 * between actions. The static helpers read the live HUD, current mission and player collider from
 * singletons, so they mean something only after City has built the scene. Tests check HUD text,
 * active objects, score, game state and that Host.Exceptions stayed empty.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using WelviRa;
using Xunit;

// The story missions in the city as Scenes.BuildCity makes them, driven by the player's triggers and button presses.
public class MissionTests : GameTest
{
    /// <summary>
    /// These three properties read the singletons on every access instead of caching, so each call
    /// sees whatever HUD, mission and player exist at that moment.
    /// </summary>
    static HUDMenuEventListner Hud { get { return ManagerOperations.instance.HUD; } }
    static MissionEntity Mission { get { return MissionManager.Instance.CurrentMission; } }
    static Collider Player { get { return ManagerOperations.instance.player.GetComponent<Collider>(); } }

    // The city for a player who cleared the given missions and has rated the game (else a level's end asks for that
    // first); the next of missions 1, 4, 3 starts by itself and its opening cut scene is on after 2 s.
    static void City(params int[] cleared)
    {
        // Progress is written before Build so the scene reads it when it starts and picks the next
        // mission from it.
        foreach (int m in cleared) UserPrefs.MarkMissionCleared(m);
        UserPrefs.arrivalShown = UserPrefs.isRatesUS = true;
        Host.Build(Scenes.BuildCity);
        // Switching to GAMEPLAY starts play; the two seconds that follow bring the self-starting
        // mission's cut scene on.
        GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
        Host.Run(2);
    }

    static void SkipCutScene()
    {
        // The test calls the HUD handler directly, and one Step lets its effects settle before
        // anything is asserted.
        Hud.SkipCutSceneButtonEvent();
        Host.Step();
    }

    // From the mission's start point: Start, then the opening cut scene skipped.
    static void StartAt(string point)
    {
        // The 1.6 s wait after Start is the delay before the cut scene and its skip button appear,
        // as the first test below checks.
        Enter(GameObject.Find(point), Player);
        Hud.StartMission();
        Host.Run(1.6f);
        SkipCutScene();
    }

    static GameObject Checkpoint(int n)
    {
        // The checkpoint is looked up by path under the current mission, and Transform.Find also
        // reaches inactive children. That lets tests assert activeSelf on checkpoints that are
        // switched off. A missing n ends in a null reference.
        return Mission.transform.Find("Checkpoints/Checkpoint" + n).gameObject;
    }

    static void Enter(GameObject point, Collider by)
    {
        // This stands in for physics contact. The collider passed is what the trigger sees as the
        // entering object, so a van's body can enter as well as the player.
        point.SendMessage("OnTriggerEnter", by);
        Host.Step();
    }

    static void AssertLevelComplete(int mission)
    {
        Assert.True(UserPrefs.IsMissionCleared(mission));
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EnteringAStartPointAndPressingStartPlaysTheCutSceneThenStartsTheFirstTask()
    {
        // Missions 1, 3 and 4 cleared leaves no self-starting mission, so mission 2 waits at its
        // start point for the player.
        City(1, 3, 4);
        GameObject point = GameObject.Find("Mission2Point");
        Enter(point, Player);
        Assert.Equal("Steal the red van and park it at the marked point.", Hud.MessageText.text);
        Assert.True(Hud.MissionStartButton.activeSelf);

        Hud.StartMission();
        Host.Run(1.6f);
        Assert.True(Hud.CutSceneSkipButton.activeSelf);
        // While the cut scene runs, the main camera and the HUD panel are both off.
        Assert.False(ManagerOperations.instance.MainCamera.activeSelf);
        Assert.False(Hud.hudPanel.activeSelf);

        SkipCutScene();
        Assert.Equal("Mission2(Clone)", Mission.name);
        Assert.True(ManagerOperations.instance.MainCamera.activeSelf);
        Assert.True(Hud.hudPanel.activeSelf);
        Assert.Equal(Mission.StartTask, Mission.currentTask);
        Assert.Equal(Task_Type.STEAL_CAR, Mission.currentTask.Task);
        Assert.Equal("Follow the marker on the map.", Hud.MessageText.text);
        // The start point hides once its mission is running, so it cannot be entered again.
        Assert.False(point.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CheckpointsScoreAndLeadOnUntilTheClosingCutSceneAndLevelComplete()
    {
        // With nothing cleared, mission 1 starts by itself, so its cut scene can be skipped
        // without a start point.
        City();
        SkipCutScene();
        // The text is cleared so the next assertion proves that entering the checkpoint wrote the
        // message.
        Hud.MessageText.text = "";
        Enter(Checkpoint(1), Player);
        Assert.Equal(1, ManagerOperations.instance.Score);
        Assert.False(Checkpoint(1).activeSelf);
        Assert.True(Checkpoint(2).activeSelf);
        Assert.Equal("Follow the marker on the map.", Hud.MessageText.text);

        Checkpoint(2).GetComponent<MissionPoint>().EnableNextCheckPoint = true; // a round that leads back to the first
        Enter(Checkpoint(2), Player);
        Assert.Equal(2, ManagerOperations.instance.Score);
        Assert.False(Checkpoint(2).activeSelf);
        Assert.True(Hud.CutSceneSkipButton.activeSelf);
        // The closing cut scene shows its Continue button after 2 s, and the mission is still not
        // cleared until Continue is pressed.
        Host.Run(2);
        Assert.True(Hud.ContinueButton.activeSelf);
        Assert.False(UserPrefs.IsMissionCleared(1));

        Hud.ContinueButtonEvent();
        Host.Step();
        AssertLevelComplete(1);
    }

    [Fact]
    public void DrivingTheNamedVanIntoItsPointStopsItPutsThePlayerOutAndCompletesTheStealTask()
    {
        City(1, 3, 4);
        StartAt("Mission2Point");
        // Entering the checkpoint twice on foot is allowed but scores nothing.
        Enter(Checkpoint(1), Player);
        Enter(Checkpoint(1), Player);
        Host.Run(1);
        Assert.Equal(0, ManagerOperations.instance.Score); // only the van counts
        PersonController player = ManagerOperations.instance.player;
        GameObject van = Mission.transform.Find("Props/RedVan").gameObject;
        // The driver door's collider is sent to the player as if the player had walked into the
        // door trigger, so the sit button can seat them.
        player.SendMessage("OnTriggerEnter", van.transform.Find("DriverDoor").GetComponent<Collider>());
        Hud.ToggleSitButton();
        Host.Run(2);
        Assert.Equal(PersonMode.Drive, player.personMode);

        Enter(Checkpoint(1), van.transform.Find("Body").GetComponent<Collider>());
        // A drag of 100 on the van's rigidbody brings it to a halt at the point.
        Assert.Equal(100, van.GetComponent<Rigidbody>().drag);
        Host.Run(3);
        Assert.Equal(PersonMode.FreeWalk, player.personMode);
        Assert.Null(player.transform.parent);
        Assert.Equal("Van delivered!", Hud.MessageText.text);
        AssertLevelComplete(2);
    }

    [Fact]
    public void TheGangWaitsAtItsHideoutAndKillingAllThreeCompletesTheKillTask()
    {
        // With 1 and 4 cleared, mission 3 is next in the 1, 4, 3 order and starts by itself.
        City(1, 4);
        SkipCutScene();
        Assert.Equal(Task_Type.KILL_GANGSTER, Mission.currentTask.Task);
        CharacterAIControl[] gang = Mission.transform.Find("Props").GetComponentsInChildren<CharacterAIControl>();
        Assert.Equal(3, gang.Length);
        Assert.DoesNotContain(gang, g => g.isAlerted);
        // Each gangster starts within 5 units of checkpoint 1 and is not alerted until the player
        // enters it.
        Assert.All(gang, g => Assert.InRange(Vector3.Distance(g.transform.position, Checkpoint(1).transform.position), 0, 5));

        Enter(Checkpoint(1), Player);
        Assert.All(gang, g => Assert.True(g.isAlerted));
        // 1000 damage is applied to each of the first two gangsters, and the score is 1 after 2 s.
        foreach (CharacterAIControl g in gang.Take(2)) g.GetComponent<CharacterHealthManager>().ApplyDamage(1000, DamageType.Weapon);
        Host.Run(2);
        Assert.Equal(1, ManagerOperations.instance.Score);
        gang[2].GetComponent<CharacterHealthManager>().ApplyDamage(1000, DamageType.Weapon);
        Host.Run(3);
        Assert.Equal(3, Constants.GangstersKilled);
        AssertLevelComplete(3);
    }

    [Fact]
    public void HoldingSprayPaintsTheWallThenTheBombPointPlantsTheBombAndCompletesTheMission()
    {
        // With only mission 1 cleared, mission 4 is next and starts by itself.
        City(1);
        SkipCutScene();
        Enter(Checkpoint(1), Player);
        Assert.True(Hud.GraffittiButton.activeSelf);
        // A virtual button named Spray is registered so that pressing it here acts as the input
        // the spray logic reads.
        var spray = new VirtualButton("Spray");
        CnInputManager.RegisterVirtualButton(spray);
        spray.Press();
        Host.Run(4);
        // After 4 s of holding, the wall is not done yet; after 5.5 s, releasing the button
        // completes it.
        Assert.True(Hud.GraffittiButton.activeSelf);
        Host.Run(1.5f);
        spray.Release();
        Host.Step();
        Assert.False(Hud.GraffittiButton.activeSelf);
        Assert.False(Checkpoint(1).activeSelf);
        Assert.True(Checkpoint(2).activeSelf);
        Assert.Equal(1, ManagerOperations.instance.Score);

        Enter(Checkpoint(2), Player);
        // 2.5 s after the bomb point is entered nothing has changed; by 4.5 s the HUD reads Boom!
        // and the level is complete.
        Host.Run(2.5f);
        Assert.Equal(1, ManagerOperations.instance.Score);
        Host.Run(2);
        Assert.Equal("Boom!", Hud.MessageText.text);
        AssertLevelComplete(4);
    }

    [Fact]
    public void DraggingEachGunPartOntoItsSlotAssemblesTheGunAndCompletesTheMission()
    {
        City(1, 3, 4);
        StartAt("Mission5Point");
        Transform game = Hud.GunAssembleGame.transform;
        Assert.True(game.gameObject.activeSelf);
        foreach (string part in new[] { "Barrel", "Magazine" })
        {
            var piece = game.Find(part).GetComponent<SpritePiece>();
            // The same event object is passed through begin, drag and end, and the slot is touched
            // by trigger message in between.
            var drag = new PointerEventData();
            piece.OnBeginDrag(drag);
            piece.OnDrag(drag);
            piece.SendMessage("OnTriggerEnter2D", game.Find(part + "Slot").GetComponent<Collider2D>());
            piece.OnEndDrag(drag);
            // The hand hint is off after the first part already.
            Assert.False(game.Find("HandHint").gameObject.activeSelf);
        }
        Host.Run(0.7f);
        Assert.False(game.gameObject.activeSelf);
        Host.Run(1.5f);
        AssertLevelComplete(5);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheMissionFailsWhenItsTimeRunsOutOrThePlayerDies(bool dies)
    {
        // With 1 and 4 cleared, mission 3 runs, and it has a timer.
        City(1, 4);
        SkipCutScene();
        Host.Run(1);
        Assert.True(Hud.TimePanel.activeSelf);
        // 01:59 after 1 s means a 120 s limit, so 119 more seconds reach 00:00 and one more
        // reports failure.
        Assert.Equal("01:59", Hud.TimeString.text);
        if (dies) ManagerOperations.instance.player.GetComponent<CharacterHealthManager>().ApplyDamage(1000, DamageType.Weapon);
        else
        {
            Host.Run(119);
            Assert.Equal("00:00", Hud.TimeString.text);
            Host.Run(1);
            Assert.Equal("Mission failed!", Hud.MessageText.text);
            Host.Run(1);
        }
        // In both paths the game is still in GAMEPLAY 1.5 s after the last step and CRASHED 0.6 s
        // later.
        Host.Run(1.5f);
        Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.GetCurrentGameState());
        Host.Run(0.6f);
        Assert.Equal(GameManager.GameState.CRASHED, GameManager.Instance.GetCurrentGameState());
        Assert.False(UserPrefs.IsMissionCleared(3));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheStartHintsShowInTurnAndEachClosesWhenItsButtonIsPressed()
    {
        City();
        SkipCutScene();
        // The hints are child objects taken by index: child 1 of the weapon switch button and
        // child 0 of the punch button.
        GameObject weaponHint = Hud.WeaponSwitchBtn.transform.GetChild(1).gameObject, punchHint = Hud.punchBtn.transform.GetChild(0).gameObject;
        Assert.True(weaponHint.activeSelf);
        Assert.False(punchHint.activeSelf);

        Hud.SwitchWeapon(true);
        // 1.1 s after switching weapon, its hint is gone and the punch hint has taken its place.
        Host.Run(1.1f);
        Assert.False(weaponHint.activeSelf);
        Assert.True(punchHint.activeSelf);

        Hud.OnClickPunch();
        Hud.OnDeSelectPunch();
        Host.Run(1.1f);
        Assert.False(punchHint.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
