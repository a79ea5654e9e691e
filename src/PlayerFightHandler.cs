/*
 * Drives the player's melee animation state and applies melee hits. Update counts `time` up to
 * `attackDelay` and calls Attack, which only acts when the status differs from the previous call.
 * When it acts, it threatens the targeted enemy and pushes the status to the Animator's
 * "isMeleeFight" bool and "Attack" trigger. MeleeDamageEnemy casts a short forward ray and damages
 * a pedestrian it hits, and GetRandomAttackType steps the "AttackMode" float. The static target,
 * lock and distance fields are shared by all instances and are reset in Start.
 */
using WelviRa;
using System.Collections;
using UnityEngine;

public class PlayerFightHandler : MonoBehaviour 
{
	Animator m_Anim;

	[Header("GameObjects")]
	public static GameObject targetedObject = null;
	public GameObject[] attackEffect;
	public GameObject bloodEffect;
    public GameObject powerPunchEffect;

	#region Bools
	[Header("Bool")]
	public bool canAttack = true;
	public static bool lockTarget = false;
	#endregion

	#region Int
	[Header("Int")]
	private int meleeDamage = 25;    
	public int meleeForce = 200;   
	#endregion

	#region Floats
	[Header("Float")]
	public static float clossestEnemyDist = 100f;   
	private float time;
	private float attackDelay;
	bool previousStatus;
	float _AttackMode = 0;

    #endregion

    void Start()
	{
		m_Anim = GetComponent<Animator>();
		canAttack = true;
		lockTarget = false;
		targetedObject = null;
	}

	void Update()
	{
		if(time <= attackDelay)
		{
			time += Time.deltaTime;
		}
		Attack (false);
	}

	void UpdateAnimator(bool attack)
	{
		if(m_Anim == null)
		{
			m_Anim = GetComponent<Animator>();
		}

		if(attack)
			m_Anim.SetTrigger ("Attack");
	}

	void Attack(bool status)
	{
		// Repeating the previous status returns at once, so the animator is not re-triggered every
		// frame.
		if(previousStatus == status)
			return;

		previousStatus = status;
		if(targetedObject && status)
		{
			lockTarget = true;


			ThreatenEnemybyMelee();
		}
		ThreatenEnemybyMelee();
		HandleisMeleeFight (status);
		UpdateAnimator (status);

	}

	public void MeleeDamageEnemy(int damage)
	{
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		Ray ray = new Ray(transform.position + new Vector3(0,1.5f,0), fwd);
		RaycastHit hit ;
		// The ray starts 1.5 units above the pivot and reaches 2 units forward, and only the first
		// collider hit is considered.
		if (Physics.Raycast (ray, out hit, 2)) {
			if (hit.collider.CompareTag ("Pedistrian")) {
				// Only a damage argument of 0 applies damage, and the amount then comes from
				// meleeDamage (25) and meleeForce rather than from the argument.
				if(damage == 0) 
					hit.collider.gameObject.GetComponent<HealthEnemy> ().ApplyDamage(gameObject, meleeDamage, meleeForce, false);
			
				InstantiateAttackEffect(hit.point);
			}
			else if (hit.collider.CompareTag ("Vehicle")) {
			}
		}
	}

	public void GetRandomAttackType()
	{
		// The integer Random.Range excludes its maximum, so attackType is 0 to 8: values 0 to 4 (5
		// of 9) add 2, and values 5 to 8 add 4.
		int attackType = Random.Range(0, 9);

		if (attackType < 5)
		{
			_AttackMode += 2;
		}
		else
		{
			_AttackMode += 4;
		}
		
		// AttackMode starts at 0 and only rises by 2 or 4, so it stays even. Anything above 8
		// wraps to 0: 6 + 4 = 10 becomes 0, while 8 stays 8.
		if (_AttackMode > 8)
		{
			_AttackMode = 0;
		}
		m_Anim.SetFloat("AttackMode",_AttackMode);
	}

	public void HandleisMeleeFight(bool isMeleeFight)
	{
		m_Anim.SetBool("isMeleeFight",isMeleeFight);
	}

	public void ThreatenEnemybyMelee()
	{
		// The target is threatened only within 10 units and only if it carries a HealthEnemy
		// component.
		if (targetedObject && (Vector3.Distance (gameObject.transform.position, targetedObject.transform.position) < 10) && targetedObject.GetComponent<HealthEnemy>()) 
		{
			targetedObject.GetComponent<HealthEnemy> ().Threatened_Status (true);
		}
	}
	public void ThreatenSurroundingPeople()
	{
		// Threatens every Pedistrian-tagged collider on the Enemy layer within 30 units whose
		// HealthEnemy has not already been attacked.
		Collider[] col = Physics.OverlapSphere (transform.position, 30, LayerMask.GetMask ("Enemy"));
		for (int i = 0; i < col.Length; i++) 
		{
			if (col [i].gameObject.CompareTag ("Pedistrian")) {
				HealthEnemy health_state = col [i].gameObject.GetComponent<HealthEnemy> ();
				if (!health_state.attacked) {
						col [i].gameObject.GetComponent<HealthEnemy> ().Threatened_Status (true);
				}
			} 
		}
	}
	void InstantiateAttackEffect(Vector3 pos)
	{
		if (attackEffect==null)
			return;
	}

	public void CanAttack()
	{
		canAttack = true;
	}

	/// <summary>
	/// Re-enables attacking after t seconds. It only runs when started with StartCoroutine.
	/// </summary>
	IEnumerator CanAttack_Delay(float t)
	{
		yield return new WaitForSeconds(t);
		canAttack = true;
	}

	void UpdateTargetDistance()
	{
		// Needs targetedObject to be set. The result goes into the static field shared by all
		// instances.
		clossestEnemyDist =  (Vector3.Distance(transform.position, targetedObject.transform.position));
	}

    public void EnablePowerPunchEffect()
    {
        powerPunchEffect.SetActive(true);
        // Invoke looks the method up by name, so the effect turns itself off 2 seconds later only
        // while DisablePowerPunchEffect keeps that name.
        Invoke("DisablePowerPunchEffect", 2f);
    }
    public void DisablePowerPunchEffect()
    {
        powerPunchEffect.SetActive(false);
    }
}
