/*
 * Runs the gameplay scene as a singleton: Awake resets the per-level counters in Constants, locks
 * the camera for half a second and turns on traffic and pedestrians once three missions are
 * cleared. Start can auto-start the next tutorial mission. Score gains lead to the next cutscene
 * or to level completion. Completing or failing a level clears levelPlaying at once, then a
 * delayed "Real" method hides the map, HUD and joystick and switches the GameManager state.
 * Revival restores play, and `instance` is registered in OnEnable and cleared in OnDisable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;


namespace WelviRa
{
    /// <summary>
    /// Unity adds a ProgressionManager next to this component if there is none, and blocks its
    /// removal while this component exists.
    /// </summary>
    [RequireComponent(typeof(ProgressionManager))]

    public class ManagerOperations : UnityBase
    {
        #region References in Inspector
        public GameObject StuntsTrigger;
        public bool Post_Three_Levels = false;
        /// <summary>
        /// The level-end methods read isDemoScene through this reference, so they depend on an
        /// enabled ManagerOperations having registered itself.
        /// </summary>
        public static ManagerOperations instance;
        public MissionManager missionManager;
        public GameObject MainCamera;
        [HideInInspector]
        public CarWaypoints carWaypoints;
        public bool isDemoScene;

        public int Score;

        public HUDMenuEventListner HUD;
        public GameObject joystick;
        public GameObject Map;

        public PersonController player;
        public EnterTrafficCar currentPlayerTrafficCar;
        public ObjectPool MuzzleObjects;
        public ObjectPool BulletShell;
        public ObjectPool RocketsPool;

        public ObjectPool CopsPool;

        public ObjectPool cashPickupPool;
        public ObjectPool ExplosionPool;
        public ObjectPool DriversPool;

        public PickupsManager pickupsManager;
        public HospitalManager hospitalManager;
        public Transform CurrentCheckpoint;

        public BarberShopManager barberShopManager;
        public WeaponBuyManager WeaponShopManager;

        public GameObject storePanel;

        public bool inShop = false;
        public TutorialEntity ActiveTutorial;
        public GameObject trafficSpawner;
        public GameObject pedestrianSpawner;
        /// <summary>
        /// Awake sets this to false whatever the Inspector holds.
        /// </summary>
        public bool gamePaused = true; // Should be true
        /// <summary>
        /// This guard lets only the first of LevelComplete, LevelFail or LevelFailUpgradeVehicle
        /// take effect. VideoAdWatchedRevivePlayer sets it back to true.
        /// </summary>
        public bool levelPlaying = true;

        #endregion

        /// <summary>
        /// Any assignment, entering or leaving the shop, first ends an active police alert through
        /// EvadePolice. Reading has no side effect.
        /// </summary>
        public bool InShop {
            get {
                return inShop;
            } 
            set {
                if (PoliceStation.instance.IsPoliceAlerted) {
                    PoliceStation.instance.EvadePolice(true, true, true);
                }

                inShop = value;        
            }
        }

        #region Intialization
        /// <summary>
        /// Runs before any Start, so the mission and cutscene counters are zeroed before missions
        /// are chosen. With 2 cleared missions the spawners keep their scene state; with 3 or more
        /// they are switched on.
        /// </summary>
        private void Awake () {
            Debug.Log("Constants.isTaskAssigned: " + Constants.isTaskAssigned);
            Constants.GangstersKilled = 0;
            Constants.CurrentCutSceneIndex = 0;
            Constants.isMissionStarted = false;

            gamePaused = false;

            // Camera.main needs a camera tagged MainCamera. LockCam and ReleaseCam read the
            // vThirdPersonCamera from this object.
            MainCamera = Camera.main.gameObject;

            UserPrefs.InitLevelsArray();

            LockCam();

            Invoke(ReleaseCam, 0.5f);

            if (UserPrefs.ClearedMissions >= 3) {
                trafficSpawner.SetActive(true);
                pedestrianSpawner.SetActive(true);
            }
        }
        

        /// <summary>
        /// Picks the mission to auto-start. If 1 is uncleared it starts 1. If 1 is cleared and 4 is
        /// not, it starts 4. If 1 and 4 are cleared and 3 is not, it starts 3. When
        /// Post_Three_Levels is true, only the final message branch can run, and it needs 1, 4 and
        /// 3 all cleared. Otherwise nothing happens.
        /// </summary>
        void SpecialInGameInstructions() {
            if (!AreMissionsCleared(1) && !Post_Three_Levels) {
                MissionManager.Instance.AutoStartLevel(1);
            } else if (AreMissionsCleared(1) && !AreMissionsCleared(4) && !Post_Three_Levels) {
                MissionManager.Instance.AutoStartLevel(4);
            } else if (AreMissionsCleared(1, 4) && !AreMissionsCleared(3) && !Post_Three_Levels) {
                MissionManager.Instance.AutoStartLevel(3);
            } else if (AreMissionsCleared(1, 4, 3)) {
                HUD.ShowMessage("Find missions by following the blue 'M' icon on the map", -100);
            }
        }

        public void LockCam() {
            MainCamera.GetComponent<vThirdPersonCamera>().lockCamera = true;
        }

        public void ReleaseCam() {
            MainCamera.GetComponent<vThirdPersonCamera>().lockCamera = false;
        }
        #endregion

        #region Mission Cleared/Failed statements

        /// <summary>
        /// Returns false at the first uncleared level. An empty argument list returns true.
        /// </summary>
        public bool AreMissionsCleared(params int[] levels) {

            for (int i = 0; i < levels.Length; ++i) {
                if (!UserPrefs.IsMissionCleared(levels[i])) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when every ClearedLevels entry is cleared and no NotClearedLevels entry is.
        /// For example, NotClearedLevels {3} with ClearedLevels {1, 4} is true while 3 is still
        /// open.
        /// </summary>
        public bool MissionsClearedPattern(int[] NotClearedLevels, params int[] ClearedLevels) {
            
            if (!AreMissionsCleared(ClearedLevels)) {
                return false;
            } else {
                for (int i = 0; i < NotClearedLevels.Length; ++i) {
                    if (UserPrefs.IsMissionCleared(NotClearedLevels[i])) {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// With RequiredScore 100, a score of 90 plus 10 reaches 100 and triggers the next cutscene
        /// or LevelComplete. Every later call still at or above the target triggers again, but
        /// LevelComplete ignores repeats through levelPlaying.
        /// </summary>
        public void Inc_Score(int points) {
            this.Score += points;
            if (this.Score >= MissionManager.Instance.CurrentMission.RequiredScore) {
                CutSceneManager csm = CutSceneManager.Instance;
                if (csm.HasNextCutScene()) {
                    csm.ProcessCutSceneCamera(csm.GetCutScene(Constants.CurrentMissionIndex, Constants.CurrentCutSceneIndex));
                } else {
                    LevelComplete();
                }
            }
        }

        /// <summary>
        /// The auto-start runs, after 0.3 seconds, only when no task is already assigned.
        /// </summary>
        void Start() {
            UserPrefs.isWithPedistrian = false;
            GameManager.Instance.CPShown = false;
            if (!Constants.isTaskAssigned)
            {
                Invoke(SpecialInGameInstructions, 0.3f);
            }
        }

        
         
        /// <summary>
        /// A second enabled instance only logs an error and leaves the first one registered.
        /// </summary>
        private void OnEnable() {
            if (instance == null || instance == this) {
                instance = this;
            } else {
                Debug.LogError("Unexpected: reference to ManagerOperations already exists.");
            }
        }

        private void OnDisable() {
            if (instance == this) {
                instance = null;
            } else {
                Debug.LogError("Unexpected: reference to ManagerOperations is not 'this'.");
            }
        }

        /// <summary>
        /// Passing true shows the HUD's switchable controls and hides the joystick, and false does
        /// the reverse.
        /// </summary>
        public void SwitchInputMethod(bool isHud) {
            HUD.ToggleSwitchableObjects(isHud);
            joystick.SetActive(!isHud);
        }

        #region Level Win& Fail
        /// <summary>
        /// The current mission is marked cleared before the state change, so AreMissionsCleared
        /// counts it from then on. This is normally reached from LevelComplete one second later,
        /// when levelPlaying is already false.
        /// </summary>
        public void LevelCompleteReal() {
            if (!instance.isDemoScene) {
                if (levelPlaying){
                    levelPlaying = false;
                }

                DebugNew.Log("Gangsters Killed: " + Constants.GangstersKilled);
                GAManager.Instance.LogDesignEvent("Gameplay:Mission" + MissionManager.Instance.CurrentMission.MissionToLevelID + ":Completed");

                UserPrefs.MarkMissionCleared(MissionManager.Instance.CurrentMission.MissionIndex);
                instance.HUD.CutSceneSkipButton.SetActive(false);

                Map.SetActive(false);
                HUD.gameObject.SetActive(false);
                joystick.SetActive(false);

                GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
                levelPlaying = false;
            }
        }

        /// <summary>
        /// levelPlaying is cleared now rather than after the one-second delay, so repeated calls
        /// and a LevelFail in that window are ignored.
        /// </summary>
        public void LevelComplete() {
            if (levelPlaying && !instance.isDemoScene) {
                levelPlaying = false;
                Invoke(nameof(LevelCompleteReal), 1f);
            }
        }



        /// <summary>
        /// The failure analytics event is sent only when a mission was actually started.
        /// </summary>
        public void LevelFailReal() {
            if (!instance.isDemoScene) {
                Map.SetActive(false);
                HUD.gameObject.SetActive(false);
                joystick.SetActive(false);

                if (Constants.isMissionStarted) {
                    GAManager.Instance.LogDesignEvent("Gameplay:Mission" + MissionManager.Instance.CurrentMission.MissionToLevelID + ":Failed");
                }

                GameManager.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);                
            }
        }

        /// <summary>
        /// The demo-scene check happens later in LevelFailReal, after the two-second delay.
        /// </summary>
        public void LevelFail() {
            if (levelPlaying) {
                levelPlaying = false;
                Invoke(nameof(LevelFailReal), 2f);
            }
        }


        /// <summary>
        /// Stops play and hides the controls without changing the GameManager state or logging
        /// analytics.
        /// </summary>
        public void LevelFailUpgradeVehicle() {
            if (levelPlaying && !instance.isDemoScene) {
                Map.SetActive(false);
                HUD.gameObject.SetActive(false);
                joystick.SetActive(false);
                levelPlaying = false;
            }
        }
        #endregion

        #region Revival statements
        /// <summary>
        /// EnableHud runs now and again one second later through DelayedRevivePerson.
        /// </summary>
        public void VideoAdWatchedRevivePlayer() {
            levelPlaying = true;
            Map.SetActive(true);
            HUD.gameObject.SetActive(true);

            SubMenusManager.Instance.EnableHud();
            Invoke("DelayedRevivePerson", 1f);
        }        
        
        /// <summary>
        /// Only schedules the delayed EnableHud, and leaves levelPlaying, the map and the HUD
        /// object as they are.
        /// </summary>
        public void ReviveCarNew() {
            Invoke("DelayedRevivePerson", 1f);
        }

        IEnumerator DelayRespawn() {
            yield return new WaitForSeconds(1f);
        }

        void DelayedRevivePerson() {
            SubMenusManager.Instance.EnableHud();
        }
        #endregion
    }
}
