/*
 * Runs a small state machine for an enemy that chases the player and either punches or shoots. On
 * enable it targets the player and, if AlertInStart is set, starts directly in performingAction.
 * Each frame, walkTowardsTarget drives CharacterFollowInput until the target is in punch range or
 * in clear shooting range. performingAction then enables CharacterPunchControl or fires through
 * WeaponsHandler, and it falls back to walking once the target leaves that range. A shared
 * stillFire flag alternates every four seconds, so attacks come in bursts separated by pauses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelviRa
{
	[RequireComponent (typeof(CharacterFollowInput))]
	[RequireComponent (typeof(Animator))]
	[RequireComponent (typeof(WeaponsHandler))]
	[RequireComponent (typeof(CharacterPunchControl))]
	public class CharacterAIControl : MonoBehaviour
	{
		public CharacterBehavior charBehavior;
		public CharacterAction charAction;
		public Transform targetTransform;
		
		/// <summary>
		/// Read by CharacterPunchControl, which starts an attack only once Time.time has passed
		/// this value.
		/// </summary>
		[HideInInspector]
		public float nextAttactTime;

		public bool AlertInStart = true;
		public float ShootDistance = 25f;
		public bool isAlerted;
		public bool stillFire = true;
		
		CharacterFollowInput characterFollow;
		CharacterPunchControl characterpunch;
		WeaponsHandler weaponsHandler;
		Animator m_Anim;
		CharacterBehavior OriginalBehavior;
		float OriginalShootDistance;
		/// <summary>
		/// Time of the last stillFire flip; the two durations below set how long attacking stays on
		/// and off.
		/// </summary>
		float stillFireToggleTime;
		float timeForContinuousFiring = 4f;
		float timeForBreakInContinuousFiring = 4f;

		public bool TestAlert;
		public LayerMask buildingLayer;
		
		void Awake()
		{
			characterFollow = GetComponent<CharacterFollowInput>();
			characterpunch = GetComponent<CharacterPunchControl>();
			weaponsHandler = GetComponent<WeaponsHandler>();
			m_Anim = GetComponent<Animator>();
			weaponsHandler.switchWeapon(true);
			// The originals are kept so ReCalculateShootingDistance always adds its random offset
			// to the base value instead of compounding it.
			OriginalBehavior = charBehavior;
			OriginalShootDistance = ShootDistance;
		}

		public void Alert()
		{
			ToggleAlertEnemy(true);
			Debug.Log("Alerted: " + charAction);
		}
		
		void OnEnable()
		{
			AssignTarget();
			ReCalculateShootingDistance();
		}
		
		void AssignTarget()
		{
			// If reaching the player through ManagerOperations throws, the scene is searched for a
			// PersonController instead.
			try
			{
				targetTransform = ManagerOperations.instance.player.transform;
			}
			catch (System.Exception)
			{
				targetTransform = FindObjectOfType<PersonController>().transform;
			}
			characterFollow.targetTransform = targetTransform;
			// Alerting sets charAction, so AlertInStart decides whether the enemy starts idle or
			// attacking.
			ToggleAlertEnemy(AlertInStart);
		}

		public void ToggleAlertEnemy(bool alerted)
		{
			charAction = alerted ? CharacterAction.performingAction : CharacterAction.idle;
			isAlerted = alerted;
		}
		
		void Update()
		{
			// For example, after a flip at t=10 stillFire turns false just after t=14 and back on
			// just after t=18.
			if(stillFire)
			{
				if(stillFireToggleTime + timeForContinuousFiring < Time.time)
				{
					stillFire = false;
					stillFireToggleTime = Time.time;
				}
			}
			else
			{
				if(stillFireToggleTime + timeForBreakInContinuousFiring < Time.time)
				{
					stillFire = true;
					stillFireToggleTime = Time.time;
				}
			}
			// Re-targets the player if the target object was destroyed.
			if(targetTransform == null)
			{
				targetTransform = ManagerOperations.instance.player.transform;
			}
			switch (charAction)
			{
				case CharacterAction.idle:
					
					// Movement is zeroed before follow is disabled, so the character does not keep
					// its last move input.
					if(characterFollow.enabled)
					{
						characterFollow.ResetMove();
						characterFollow.enabled = false;
					}
					break;
					
				// This state has no behaviour; a character in it stays where it is.
				case CharacterAction.lookingForTarget:
					
					
					break;
					
				case CharacterAction.walkTowardsTarget:
					
					// The target is reassigned only on the frame follow is switched on.
					if(!characterFollow.enabled)
					{
						characterFollow.targetTransform = targetTransform;
						characterFollow.enabled = true;
					}
					
					switch (charBehavior)
					{
						case CharacterBehavior.punchAttack:
							
							if(CanPunch())
							{
								charAction = CharacterAction.performingAction;
								characterFollow.enabled = false;
							}
							
							break;
						case CharacterBehavior.shootAttack:
							if(CanShoot())
							{
								charAction = CharacterAction.performingAction;
								characterFollow.enabled = false;
							}
							
							break;
					}
					break;
					
				case CharacterAction.performingAction:
					
					switch (charBehavior)
					{
						case CharacterBehavior.punchAttack:
							
							// Inside range, punching is on only during stillFire windows; outside
							// range it is stopped and the enemy walks again.
							if(CanPunch())
							{
								
								characterpunch.enabled = stillFire;
							}
							else
							{
								if(characterpunch.enabled)
								{
									characterpunch.enabled = false;
								}
								charAction = CharacterAction.walkTowardsTarget;
							}
							
							break;
						case CharacterBehavior.shootAttack:
							// No shooting decision is made while the weapon handler is busy.
							if (!weaponsHandler.isProcessing)
							{
								if(CanShoot())
								{
									if(stillFire)
									{
										m_Anim.SetBool("isAim", true);
										weaponsHandler.OnFireButtonPressed();
									}
								}
								else
								{
									m_Anim.SetBool("isAim", false);
									charAction = CharacterAction.walkTowardsTarget;
								}
							}
							break;
					}
					break;
			}
		}
		
		
		bool CanPunch()
		{
			// Compares squared distances to avoid a square root.
			if(Vector3.SqrMagnitude(targetTransform.position - transform.position) < Constants.sqrDistPunchAttack)
			{
				return true;
			}
			return false;
		}
		
		public void ReCalculateShootingDistance()
		{
			// With a base of 25 the result lies between 34 and 45.
			ShootDistance = OriginalShootDistance + UnityEngine.Random.Range(9f, 20f);
		}
		
		bool CanShoot()
		{
			if(Vector3.SqrMagnitude(targetTransform.position - transform.position) < ShootDistance * ShootDistance)
			{
				// In range is not enough: a building between the two positions blocks the shot.
				return !IsBuildingOnThePath(transform.position, targetTransform.position);
			}
			return false;
		}
		
		bool IsBuildingOnThePath(Vector3 startPos, Vector3 endPos)
		{
			Ray ray = new Ray(startPos, endPos - startPos);
			// Only buildingLayer is tested, and the ray stops at the target so objects beyond it
			// are ignored.
			return Physics.Raycast(ray, Vector3.Distance(startPos, endPos), buildingLayer);
		}
		
		public Vector3 GetTargetDirection(Vector3 fromPos)
		{
			// A destroyed Unity object tests false here, so the player's position is used instead.
			if(targetTransform)
			{
				return targetTransform.position - fromPos;
			}
			else
			{
				return ManagerOperations.instance.player.transform.position - fromPos;
			}
		}
	}
}
