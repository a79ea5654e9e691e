/*
 * Drives a menu-scene character through a small state machine: idle, walking to a dance or drink
 * spot, performing there, and walking back to its start pose. MainMenuController changes the state
 * through AssignTarget, AssignJob and GetBack. Update then moves the ThirdPersonCharacter each
 * frame and, on arrival at the spot, sets the controller's hasPartnerArrived flag.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
public class MMFollowPlayer : MonoBehaviour {

	private ThirdPersonCharacter m_Character;
	private Animator m_Animator;
	public string idleAnimName;
	public bool isDefaultDrink;
	public MeshRenderer glassMesh;
	// Use this for initialization
	void Start () {
		m_Character = GetComponent<ThirdPersonCharacter>();
		m_Animator=GetComponent<Animator>();
	}
	string danceAnimName="dance";
	string drinkAnimName="drink";
	public DanceBarGirlStates myState=DanceBarGirlStates.idle;
	public Transform targetTransform;
	public Transform startTransform;
	float errorLength=0.2f;

	public void GetBack()
	{
		targetTransform	= null;
		errorLength=0.25f;
		m_Animator.SetBool (danceAnimName, false);
		m_Animator.SetBool (drinkAnimName, false);
		glassMesh.gameObject.SetActive(false);
		myState = DanceBarGirlStates.walkingTowardsIdle;
	}

	public void AssignTarget(DanceBarGirlStates newState, Transform newTarget,float newErrorLength){
		m_Animator.SetBool (danceAnimName, false);
		m_Animator.SetBool (drinkAnimName, false);
		glassMesh.gameObject.SetActive(false);
		myState	= newState;
		targetTransform	= newTarget;
		errorLength		= newErrorLength;
	}

	public void AssignJob(DanceBarGirlStates newState,Transform newTarget,bool isDance){
		// Random.Range(0, 4) gives a dance index from 0 to 3.
		m_Animator.SetInteger ("danceIndex", UnityEngine.Random.Range (0, 4));
		myState	= newState;
		// The character snaps straight onto the spot's position and rotation instead of walking
		// the last stretch.
		transform.position	= newTarget.position;
		transform.rotation	= newTarget.rotation;
		if(isDance){
			m_Animator.SetBool (danceAnimName, true);	
		}else{
			glassMesh.gameObject.SetActive (true);
			m_Animator.SetBool (drinkAnimName, true);	
		}
	}

	// Update is called once per frame
	void Update () {

		switch (myState) {
		case DanceBarGirlStates.idle:
			m_Character.Move (Vector3.zero, false, false);
			break;
		case DanceBarGirlStates.walkingTowardsDance:
			if (!WalkTowardsTarget ()) {
				ArrivedAtTargetPlace ();
			}
			break;
		// While performing, nothing is moved; the animator bools hold the pose until GetBack or
		// AssignTarget clears them.
		case DanceBarGirlStates.dance:

			break;
		case DanceBarGirlStates.walkingTowardsIdle:

			if(!WalkTowardsTarget()){
				// On reaching the start point it snaps to the exact start pose and, if it drinks
				// by default, shows the glass again before going idle.
				transform.position = startTransform.position;
				transform.rotation = startTransform.rotation;
				if(isDefaultDrink){
					glassMesh.gameObject.SetActive (true);
				}
				m_Character.Move (Vector3.zero, false, false);
				myState = DanceBarGirlStates.idle;
			}
			break;
		}

	}

	void ArrivedAtTargetPlace(){
		m_Character.Move (Vector3.zero, false, false);
		// This runs every frame while the state stays walkingTowardsDance and the target is in
		// range, so the flag is set repeatedly until AssignJob changes the state.
		MainMenuController.instance.hasPartnerArrived=true;
	}

	bool WalkTowardsTarget(){
		Vector3 dirVec;
		// With no target, as after GetBack, the walk heads for startTransform.
		if (targetTransform) {
			dirVec = targetTransform.position - transform.position;
		} else {
			dirVec = startTransform.position -transform.position;
		}
		float dis = dirVec.magnitude;
		if (dis > errorLength) {
			// Scales the direction to a length of 0.5; e.g. a distance of 4 gives a factor of
			// 0.125, so the movement input is the same however far the target is.
			dirVec = (0.5f / (dis)) * dirVec;
			m_Character.Move (dirVec, false, false);
			return true;
		} else {
			m_Character.Move (Vector3.zero, false, false);
			return false;
		}
	}
}
