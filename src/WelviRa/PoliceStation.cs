/*
 * Singleton that manages the player's wanted level and the police units chasing them.
 * AlertPoliceNew checks the star level and the count of alive policemen, then picks the two
 * MapSignals points farthest from the player within 150 units. It spawns police cars there, plus
 * the helicopter at three stars, and adds each unit to objectsFollowing. While alerted, LateUpdate
 * measures how far the player has moved from the alert point. Update evades all police once that
 * distance reaches EvadeDistance and issues one recoil call at half of it. Police cars register
 * themselves, and AlertAllPoliceCars activates them once noOfChances is used up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelviRa
{
	public class PoliceStation : MonoBehaviour
	{
		#region Unity Editor Inspector

		/// <summary>
		/// Set in OnEnable and cleared in OnDisable. PoliceCar keeps polling it until it is
		/// non-null before registering.
		/// </summary>
		public static PoliceStation instance;
		public float CurrentStarLevel;
		public FlightAITest helicopter;
		private List<PoliceCar> allPoliceCars;
		public ObjectPool PoliceCars;
		public float CurrentStarsLevel = 0;
		public GameObject PolicePoint = null;
		public bool IsPoliceAlerted = false;
		public float EvadeDistance;
		public bool Alert =false;
		public bool RecoilAlert =false;
		/// <summary>
		/// Distance from the player to PolicePoint, refreshed in LateUpdate while alerted and read
		/// in Update.
		/// </summary>
		[SerializeField] float Distance;
		public Transform Farthest,SecondFarthest;
		public Transform Nearest, SecondNearest;
		public List<GameObject> objectsFollowing = new List<GameObject>();
		public Collider[] colliders = null;
		/// <summary>
		/// Number of alerts that still call AlertPoliceNew but skip activating the registered
		/// traffic police cars.
		/// </summary>
		public int noOfChances = 1;
		public Vector3 AlertPoint = new Vector3();
		/// <summary>
		/// One flag per star level, at index stars minus 1. A value of 1 means that level has
		/// already been called and blocks repeat calls until it is reset.
		/// </summary>
		public float[] PoliceCallings = new float[3];
		[SerializeField] Transform Player;

		#endregion

		#region Private Functions

		private void Awake()
		{
			allPoliceCars = new List<PoliceCar>();
		}

		public void PlayerBusted()
		{
			// Outside the gameplay state a bust is ignored.
			if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
			{
				GAManager.Instance.LogDesignEvent("Busted:Level" + UserPrefs.currentLevel);

				Constants.isTaskAssigned = false;
				GameManager.Instance.ChangeState(GameManager.GameState.BUSTED);
				Constants.currentTask = TaskName.none;
				Constants.rewardLevelComplete = 0;
				GTTSceneManager.instance.currentScene = SceneName.main;
				GTTSceneManager.instance.previousScene = SceneName.none;
			}
		}
		#endregion

		#region Public Methods
		void Update()
		{
			// Alert is a one-shot flag: it is cleared before handling, so each set runs exactly
			// one alert.
			if(Alert)
			{
				Alert = false;
				AlertAllPoliceCars();
			}
			if(IsPoliceAlerted)
			{
				// With EvadeDistance 200, the recoil call happens at 100 units and evasion at 200.
				if (Distance >= EvadeDistance)
				{
					EvadePolice(true);
				}
				// RecoilCall clears RecoilAlert at its end, but the assignment right after the
				// call sets it again. The recoil therefore fires once per alert, until
				// AlertPoliceNew resets the flag.
				if ((Distance >= EvadeDistance/2) && !RecoilAlert)
				{
					RecoilCall();
					RecoilAlert = true;
				}
			}
		}

		public void RecoilCall() {

			DebugNew.LogError ("Police Recoil Call");
			int count = 0;
			// Only followers with CharacterAIControl are despawned and counted. Cars and the
			// helicopter keep chasing.
			foreach (GameObject follower in objectsFollowing) {
				if (follower.GetComponent<CharacterAIControl> () != null) {
					ManagerOperations.instance.CopsPool.DestroyObject (follower, 0);

					Constants.AlivePoliceMen--;

					count++;
				}

			}
			// Farthest and SecondFarthest are not cleared here, so the previous picks compete with
			// the points around the player's new position.
			CalculatePoints ();
			// Cops removed in the recoil are replaced by cars. More than 1 removed spawns one car
			// now, and more than 3 also spawns a car at Farthest 3 seconds later.
			if ((count > 1)) {
				if (SecondFarthest) {
					SpawnPoliceCaronSecondFarthest ();
				} else {
					SpawnPoliceCarOnFarthest ();
				}
			}
			if (count > 3) {
				this.Invoke ("SpawnPoliceCarOnFarthest", 3);
			}

			 RecoilAlert = false;
		}

		public void SpawnPoliceCarOnFarthest()
		{
			if(!Farthest)
			{
				return;
			}

			// Every spawned car is tracked in objectsFollowing so that EvadePolice can remove it.
			GameObject p_car = PoliceCars.Instantiate(Farthest.transform.position, Quaternion.identity);
			objectsFollowing.Add(p_car);
		}
		public void SpawnPoliceCarOnPolicePoint()
		{
			if(!PolicePoint)
			{
				return;
			}

			GameObject p_car = PoliceCars.Instantiate(PolicePoint.transform.position, Quaternion.identity);
			objectsFollowing.Add(p_car);
		}
		public void SpawnPoliceCaronSecondFarthest()
		{
			if (SecondFarthest) {
				GameObject p_car = PoliceCars.Instantiate (SecondFarthest.transform.position, Quaternion.identity);
				objectsFollowing.Add (p_car);
			}
		}

		public void ReInitCopsCalling()
		{
			// Only star levels 1 and 2 are reset; the three-star flag stays set.
			PoliceCallings [0] = 0;
			PoliceCallings [1] = 0;
		}
		void LateUpdate()
		{
			if (IsPoliceAlerted) {
				// PolicePoint must exist here; AlertPoliceNew creates it before setting
				// IsPoliceAlerted.
				Distance = Vector3.Distance (Player.transform.position, PolicePoint.transform.position);

			}


		}
		/// <summary>
		/// Evade Police from the map.
		/// </summary>
		/// <param name="EvadeCops">If set to <c>true</c> evade cops.</param>
		/// <param name="EvadeHelcopter">If set to <c>true</c> evade helcopter.</param>
		/// <param name="EvadeCars">If set to <c>true</c> evade cars.</param>
		public void EvadePolice(bool EvadeCops = true, bool EvadeHelcopter = true, bool EvadeCars = true)
		{
            Debug.Log("Police Evade Call");

            // Clears every star-level flag so the next alert at any level can go through.
            for (int i=0; i < PoliceCallings.Length; i++)
				PoliceCallings[i] = 0;

			foreach (GameObject follower in objectsFollowing) {
				// The helicopter is a single scene object reused by AlertPoliceNew, so it is
				// deactivated rather than destroyed.
				if (follower.GetComponent<FlightAITest> () && EvadeHelcopter)
					follower.SetActive (false);
				if (follower.GetComponent<SmartAICar2_3> () && EvadeCars)
					PoliceCars.DestroyObject (follower, 0);
				if (follower.GetComponent<CharacterAIControl> () && EvadeCops)
					ManagerOperations.instance.CopsPool.DestroyObject (follower, 0);	
			}
			// The list is cleared even for kinds of unit the flags did not evade, so those units
			// stop being tracked.
			objectsFollowing.Clear ();
			// Only a full evasion, with all three flags true, ends the alert.
			IsPoliceAlerted = !(EvadeCops && EvadeHelcopter && EvadeCars);//Evade All then off otherwise showoff
			Constants.AlivePoliceMen = 0;
			ManagerOperations.instance.HUD.ColorStars (0);

		}
		void OnDrawGizmos()
		{
		}
		public void CalculatePoints()
		{
			// Candidates are colliders on the MapSignals layer within 150 units of the player.
			colliders = Physics.OverlapSphere (Player.transform.position, 150, LayerMask.GetMask ("MapSignals"));

			for (int i = 0; i < colliders.Length; i++) {
				// Seeds the pair from the first two colliders. With a single collider, both picks
				// end up as the same transform.
				if (!Farthest && !SecondFarthest) {
					Transform first_t = colliders [i].transform;
					Transform second_t = (i + 1 < colliders.Length) ? colliders [i + 1].transform : first_t;
					Farthest = (DistanceBetween (Player, first_t) > DistanceBetween (Player, second_t)) ? first_t : second_t;
					SecondFarthest = (Farthest == first_t) ? second_t : first_t;

				} else {
					// Example with distances 40, 90 and 70: the seed gives Farthest 90 and
					// SecondFarthest 40. Revisiting 90 changes nothing, and 70 then replaces 40,
					// leaving 90 and 70.
					Transform _current_t = colliders [i].transform;

					if (DistanceBetween (Player, _current_t) > DistanceBetween (Player, Farthest)) {
						SecondFarthest = Farthest;
						Farthest = _current_t;

					} else if (DistanceBetween (Player, _current_t) > DistanceBetween (Player, SecondFarthest)) {
						// Skips the transform already chosen as Farthest so the two picks stay
						// distinct when possible.
						SecondFarthest = (_current_t != Farthest) ? _current_t : SecondFarthest;
					}
				}
				}
		}
		public void AlertPoliceNew(float Stars = 1, bool IsRecoilCall = false)
		{
			// No police respond until UserPrefs reports mission 3 cleared.
			if (!UserPrefs.IsMissionCleared (3)) {
				return;
			}
			// In a tank or helicopter, the call escalates to 3 stars if the police helicopter is
			// idle. Otherwise it is capped at 2 stars.
			if (Constants.IsInTank || Constants.IsInHelicopter) {
				if (!helicopter.gameObject.activeSelf)
					Stars = 3f;
				else {
					Debug.Log ("Helicopter Already Attacking");
					if (Stars > 2) {
						Stars = 2;
					}
				}
			}
			// Below 3 stars, more than 3 alive policemen block the call, and a count strictly
			// between 1 and 3 drops the call to 1 star.
			if (Stars< 3 && Constants.AlivePoliceMen > 3) {
				return;
			}

			if (Stars < 3 && (Constants.AlivePoliceMen > 1 && Constants.AlivePoliceMen < 3)) {
				Stars = 1;
			}

			// Stars indexes PoliceCallings as Stars minus 1, so it must lie from 1 to 3. Fractions
			// truncate, so 2.5 uses index 1.
			if (PoliceCallings [(int)Stars - 1] == 1)
				return;

			
			// Recoil calls do not mark the level, so they can repeat.
			if (!IsRecoilCall)
				PoliceCallings [(int)Stars - 1] = 1;

			Debug.Log (Stars +" Level Police");
			// Clearing the picks makes CalculatePoints seed fresh around the player's current
			// position.
			Farthest = null;
			SecondFarthest = null;
			Player = ManagerOperations.instance.player.transform;
			if (PolicePoint == null)
				PolicePoint = new GameObject ();
			
			PolicePoint.transform.position = Player.transform.position;
			AlertPoint = Player.transform.position;
			Distance = 0;
			RecoilAlert = false;

			CalculatePoints ();
			// With no signal point in range, the level flag is released and nothing spawns.
			if (!Farthest) {
				PoliceCallings [(int)Stars - 1] = 0;
				return;
			}
			CurrentStarsLevel = Stars;

			Quaternion farthestRotation = Quaternion.LookRotation (Player.transform.position - Farthest.transform.position);
			Quaternion secondFarthestRotation = Quaternion.LookRotation (Player.transform.position - SecondFarthest.transform.position);


			if (Stars >0 ) {
				// Cars spawn 2.5 units below the signal point, facing the player.
				GameObject policeCar = PoliceCars.Instantiate (Farthest.position - new Vector3 (0, 2.5f, 0), farthestRotation);
				objectsFollowing.Add (policeCar);
			}


			if (Stars >1 && Stars<3) {				
				// When only one point exists both picks are equal, so the second car spawns at
				// that point 6 seconds later instead.
				if (SecondFarthest != Farthest) {
					Debug.Log ("2 Cars");
					GameObject policeCar = PoliceCars.Instantiate (SecondFarthest.position - new Vector3 (0, 2.5f, 0), secondFarthestRotation);
					objectsFollowing.Add (policeCar);
				} else {
					this.Invoke ("SpawnSecondPoliceCar", 6f);
				}
			}


			// At three stars the helicopter goes to the second point and the single first car is
			// the only car spawned.
			if (Stars > 2) {
				helicopter.transform.position = SecondFarthest.position;
				helicopter.gameObject.SetActive (true);
				objectsFollowing.Add (helicopter.gameObject);
			}

			ManagerOperations.instance.HUD.ColorStars ((int)Stars);
			IsPoliceAlerted = true;
		}

		private void SpawnSecondPoliceCar()
		{
			Debug.Log ("2 Cars Delayed");
			// Uses the direction from Farthest, which equalled SecondFarthest when this call was
			// scheduled.
			Quaternion rotation = Quaternion.LookRotation (Player.transform.position - Farthest.transform.position);
			GameObject policeCar = PoliceCars.Instantiate (SecondFarthest.position - new Vector3 (0, 2.5f, 0), rotation);
			objectsFollowing.Add (policeCar);
		}
		private float DistanceBetween(Transform P1, Transform P2)
		{
			return Vector3.Distance (P1.position, P2.position);
		}


		public void AlertAllPoliceCars()
		{
			// Every alert first calls AlertPoliceNew at one star. With noOfChances 1, the first
			// alert only decrements it and the second one activates the cars.
			AlertPoliceNew();
			if(Constants.isTaskAssigned)
				return;

			if(noOfChances > 0)
			{
				noOfChances--;
				return;
			}

			for (int i = 0; i < allPoliceCars.Count; i++)
			{
				// Skips destroyed entries and cars that are inactive in the hierarchy.
				if(allPoliceCars[i] && allPoliceCars[i].gameObject.activeInHierarchy)
				{
					allPoliceCars[i].ActivatePoliceVehicle();
				}
			}
		}

		public void RegisterPoliceCar(PoliceCar newPoliceCar)
		{
			// A duplicate registration is logged and ignored.
			if(allPoliceCars.Contains(newPoliceCar))
			{
				Debug.LogError("Unexpected: PoliceCar is already registered");
			}
			else
			{
				allPoliceCars.Add(newPoliceCar);
			}
		}

		public void UnRegisterPoliceCar(PoliceCar oldPoliceCar)
		{
			if(allPoliceCars.Remove(oldPoliceCar))
			{
				
			}
			else
			{
				Debug.LogError("Unexpected: PoliceCar is already not registered");
			}
		}

		#endregion
		void OnEnable()
		{
			// The first enabled station claims the singleton. Any other logs an error and leaves
			// it unchanged.
			if(instance == null || instance == this)
			{
				instance = this;

			}
			else
			{
				Debug.LogError("Unexpected: reference to PoliceStation already exists.");
			}
		}

		void OnDisable()
		{
			if(instance == this)
			{
				instance = null;
			}
			else
			{
				Debug.LogError("Unexpected: reference to PoliceStation is not 'this'.");
			}
		}
	}
}
