/*
 * Moves the menu-scene player toward a target with the ThirdPersonCharacter. On arrival it reports
 * to MainMenuController and clears the target so the player stands still. AssignTarget starts a
 * walk and ends any dance or drink pose, while AssignJob snaps onto a spot and starts the dance or
 * drink animation.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
public class MMPlayerController : MonoBehaviour {

	private ThirdPersonCharacter m_Character;
	private Animator m_Animator;
	public MeshRenderer glassMesh;
	string danceAnimName="dance";
	string drinkAnimName="drink";
	public Transform targetTransform;

	float errorLength=0.2f;
	
	// Use this for initialization
	void Start () {
		m_Character = GetComponent<ThirdPersonCharacter>();
		m_Animator=GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (targetTransform) {
			if (!WalkTowardsTarget ()) {
				ArrivedAtTargetPlace ();
			}
		} else {
			m_Character.Move (Vector3.zero, false, false);
		}
	}

	public void AssignJob(Transform newTarget,bool isDance){
		m_Animator.SetInteger ("danceIndex", UnityEngine.Random.Range (0, 4));
		transform.position	= newTarget.position;
		transform.rotation	= newTarget.rotation;
		if(isDance){
			m_Animator.SetBool (danceAnimName, true);	
		}else{
			glassMesh.gameObject.SetActive (true);
			m_Animator.SetBool (drinkAnimName, true);	
		}
	}

	public void AssignTarget(Transform newTarget,float newErrorLength){
		m_Animator.SetBool (danceAnimName, false);
		m_Animator.SetBool (drinkAnimName, false);
		glassMesh.gameObject.SetActive(false);
		targetTransform	= newTarget;
		errorLength		= newErrorLength;
	}
	
	void ArrivedAtTargetPlace(){
		MainMenuController.instance.hasPlayerArrived=true;
		// Clearing the target means the flag is set once per walk, and the following Update frames
		// only send zero movement.
		targetTransform=null;
	}
	
	bool WalkTowardsTarget(){
		Vector3 dirVec = targetTransform.position - transform.position;
		float dis = dirVec.magnitude;
		
		if (dis > errorLength) {
			// The movement input is scaled to a length of 0.5, the same as in MMFollowPlayer.
			dirVec = (0.5f / (dis)) * dirVec;
			m_Character.Move (dirVec, false, false);
			return true;
		} else {
			m_Character.Move (Vector3.zero, false, false);
			return false;
		}
	}
	
}
