/*
 * Manages a character's weapons: which one is active, the punch or fire cycle, turning to face the
 * target, and the aim and melee animation, for both the player and AI characters.
 * currentWeaponIndex indexes allWeapons, and -1 means unarmed melee. OnFireButtonPressed sets
 * isProcessing and starts ProcessFire. The flag is cleared by SetIdleState after the weapon's
 * cooldown or a melee delay, at once when StartFire refuses, or by TakeMeleeDamage, and
 * GangsterBehavior waits on it before its next attack. For the player, HandleUserInput toggles a
 * shoot pose from movement input, and Update keeps turning toward a locked target while aiming.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;
namespace WelviRa
{
    [RequireComponent(typeof(Animator))]
    public class WeaponsHandler : MonoBehaviour
    {
        public bool isPlayer;
        public Weapon[] allWeapons;
        public Weapon[] equippedWeapons;

        /// <summary>
        /// True from a fire request until its cycle ends; while it is set, new fire requests are
        /// ignored.
        /// </summary>
        [HideInInspector]
        public bool isProcessing;

        private ThirdPersonCharacter myTPC;
        private Animator myAnim;
        private CharacterPunchControl meleeSystem;

        AimHandler aimHandler;
        bool isShootPoseActive = false;
        bool isAiming = false;
        /// <summary>
        /// Index into allWeapons of the active weapon, or -1 for unarmed.
        /// </summary>
        int currentWeaponIndex = -1;
        /// <summary>
        /// Slot in equippedWeapons used by SwitchWeapon, or -1 for the unarmed slot.
        /// </summary>
        int currentEquippedWeaponIndex = -1;
        /// <summary>
        /// Kept so TakeMeleeDamage can stop an attack that is still turning toward its target.
        /// </summary>
        Coroutine fireCoroutine;
        bool isWeaponEquipped = true;

        void Start()
        {
            meleeSystem = GetComponent<CharacterPunchControl>();
            myTPC = GetComponent<ThirdPersonCharacter>();
            myAnim = GetComponent<Animator>();
            aimHandler = AimHandler.instance;
            if(isPlayer)
            {
                // Copies the equipped entries from the saved list into equippedWeapons in list
                // order, mapping each id into allWeapons. j counts the filled slots, so the array
                // must be sized for at least that many.
                int j = 0;
                for (int i = 0; i < PlayerDataController.Instance.playerData.WeaponsList.Length; i++)
                {
                    if (PlayerDataController.Instance.playerData.WeaponsList[i].weaponState == PlayerDataController.WEAPON_STATE.EQUIPED)
                    {
                        equippedWeapons[j] = allWeapons[PlayerDataController.Instance.playerData.WeaponsList[i].id];
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// Drops aim for 0.7 seconds, then turns it back on.
        /// </summary>
        public IEnumerator AimTweak()
        {
            ToggleAim(false);
            yield return new WaitForSeconds(0.7f);
            ToggleAim(true);
        }

		/// <summary>
		/// Cycles through the equipped slots plus an unarmed slot. With totalEquippedWeapons 3,
		/// next from slot 2 reaches 3 and wraps to unarmed, previous from unarmed reaches -2 and
		/// wraps to slot 2, and previous from slot 0 lands on -1, which is unarmed. The chosen slot
		/// is then mapped to its weapon ID.
		/// </summary>
		public void SwitchWeapon(bool isNext)
        {
			ToggleAim(false);
			SetCurrentActiveState(currentWeaponIndex, false);
            if (isNext) {
				currentEquippedWeaponIndex += 1;	
			} else {
                currentEquippedWeaponIndex -= 1;
            }
			if (currentEquippedWeaponIndex == PlayerDataController.Instance.playerData.totalEquippedWeapons || currentEquippedWeaponIndex == -1) {
				// Hand IK is switched off when going unarmed.
				if (GetComponent<IKHandler> ())
					GetComponent<IKHandler> ().enabled = false;
				currentEquippedWeaponIndex = -1;
				currentWeaponIndex = -1;
			} else if (currentEquippedWeaponIndex == -2) {
				currentEquippedWeaponIndex = PlayerDataController.Instance.playerData.totalEquippedWeapons-1;
				currentWeaponIndex = currentEquippedWeaponIndex;
			}

			if(currentEquippedWeaponIndex >= 0)
			{
				currentWeaponIndex = equippedWeapons[currentEquippedWeaponIndex].ID;
			}
			// Activation comes after currentWeaponIndex is updated, because SetCurrentActiveState
			// reaches the weapon's IK through CurrentWeapon.
			SetCurrentActiveState(currentWeaponIndex, true);

			// The HUD shows the weapon image by ID, and image 9 when unarmed.
			if(currentWeaponIndex >= 0)
			{

			ManagerOperations.instance.HUD.setWeaponImage (currentWeaponIndex);
			}
			else{
				ManagerOperations.instance.HUD.setWeaponImage (9);
			}


        }

        /// <summary>
        /// Same cycle as SwitchWeapon, but over every entry of allWeapons regardless of what is
        /// equipped, and without a HUD update. With 4 weapons, next from 3 wraps to -1 and previous
        /// from -1 wraps to 3.
        /// </summary>
        public void switchWeapon(bool isNext)
        {
            ToggleAim(false);
            SetCurrentActiveState(currentWeaponIndex, false);
            if (isNext)
                currentWeaponIndex += 1;
            else
                currentWeaponIndex -= 1;
            DebugNew.LogError(currentWeaponIndex);
            if (currentWeaponIndex == allWeapons.Length)
            {
                if (GetComponent<IKHandler>())
                    GetComponent<IKHandler>().enabled = false;
                currentWeaponIndex = -1;
            }
            else if (currentWeaponIndex == -2)
            {
                currentWeaponIndex = allWeapons.Length - 1;
            }
            SetCurrentActiveState(currentWeaponIndex, true);
        }

        /// <summary>
        /// Sets the active weapon directly, and -1 leaves no weapon mesh active. It turns IK and
        /// aim off first, so callers must turn aim back on themselves.
        /// </summary>
        public void AssignWeapon(int onIndex)
        {
            if (GetComponent<IKHandler>())
                GetComponent<IKHandler>().enabled = false;
            ToggleAim(false);
            SetCurrentActiveState(currentWeaponIndex, false);
            currentWeaponIndex = onIndex;
            SetCurrentActiveState(currentWeaponIndex, true);
        }

        /// <summary>
        /// Callers pass currentWeaponIndex, because the IK toggle goes through CurrentWeapon rather
        /// than the argument. -1 does nothing, and other out-of-range values are only logged.
        /// </summary>
        void SetCurrentActiveState(int onWeaponIndex, bool isActive)
        {
            if (onWeaponIndex == -1)
            {
                return;
            }
            else if (onWeaponIndex >= 0 && onWeaponIndex < allWeapons.Length)
            {
                allWeapons[onWeaponIndex].UpdateWeaponActiveState(isActive);
                CurrentWeapon.Toggle_WeaponIK(isActive);
                // The animator bool stays true only for an active double-handed weapon.
                myAnim.SetBool("isDoubleHandedWeapon", allWeapons[onWeaponIndex].isDoubleHandedWeapon && isActive);
            }
            else
            {
                DebugNew.LogError("Exception: index out of range");
            }
        }

        /// <summary>
        /// Presses are ignored while a cycle runs. The coroutine handle is stored so the cycle can
        /// be interrupted.
        /// </summary>
        public void OnFireButtonPressed()
        {
            if (isProcessing) return;
            isProcessing = true;
            fireCoroutine = StartCoroutine(ProcessFire());
        }
        void SetTrigger(string fireAnim)
        {
            myAnim.SetTrigger(fireAnim);
        }
        /// <summary>
        /// One attack: turn to face the target, then punch or fire, and schedule the end of the
        /// cycle.
        /// </summary>
        IEnumerator ProcessFire()
        {
            if (currentWeaponIndex >= 0)
            {
                myAnim.SetBool("isDoubleHandedWeapon", allWeapons[currentWeaponIndex].isDoubleHandedWeapon);
            }
            // PersonController is switched off during the turn and switched back on once it is
            // done.
            if(GetComponent<PersonController>())
            {
                GetComponent<PersonController>().enabled = false;
            }
            yield return null;
            float crossProduct = GetCrossProductWithTarget();
            // The cross value is the sine of the signed yaw angle to the target, positive when the
            // target lies to the right. Turning starts only beyond about 11.5 degrees and
            // continues, one sideways Move per frame, until the angle is within about 2.9 degrees.
            // Without a ThirdPersonCharacter, no turn happens.
            if (myTPC && Mathf.Abs(crossProduct) > 0.2f)
            {
                while (Mathf.Abs(crossProduct) > 0.05f)
                {
                    myTPC.Move(transform.right * crossProduct, false, false);
                    yield return null;
                    crossProduct = GetCrossProductWithTarget();
                }
            }
            if (isPlayer)
            {
                // With a locked target the player snaps to face it on the horizontal plane, and
                // switchToLockMode lets Update keep tracking it.
                if (aimHandler.isAimLocked)
                {
                    aimHandler.switchToLockMode = true;
                    Vector3 targetPos = aimHandler.targetTransform.position;
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos, Vector3.up);
                    ToggleAim(true);
                }
            }
            if (myTPC)
            {
                // A zero Move stops the sideways motion used for turning.
                myTPC.Move(Vector3.zero, false, false);
            }
            if (GetComponent<PersonController>())
            {
                GetComponent<PersonController>().enabled = true;
            }
            if (currentWeaponIndex == -1)
            {
                // AttackMode is a random blend value in [0, 8) for the punch animation. AI
                // characters wait 2 seconds before the cycle ends instead of 1.
                myAnim.SetFloat("AttackMode", Random.Range(0f, 8f));
                myAnim.SetTrigger("Attack");
                ToggleAim(true);
                if (isPlayer)
                {
                    Invoke("SetIdleState", 1);
                }
                else
                {
                    Invoke("SetIdleState", 2);
                }
            }
            else
            {
                if (allWeapons[currentWeaponIndex].StartFire(this))
                {

                    myAnim.SetTrigger(allWeapons[currentWeaponIndex].actionAnimTriggerName);
                    // The cycle ends when the weapon's own cooldown does, after fireDelay plus
                    // reloadTime.
                    Invoke("SetIdleState", allWeapons[currentWeaponIndex].fireDelay + allWeapons[currentWeaponIndex].reloadTime);
                }
                else
                {
                    // A refused shot releases the lock at once, so the next press can retry.
                    isProcessing = false;
                }
            }
        }

        public void ToggleDualTransform(int shootPose)
        {
            if(shootPose == 1)
            {
                CurrentWeapon.SwitchToShootValues();
            }
            else
            {
                CurrentWeapon.SwitchToIdleValues();
            }
        }
        /// <summary>
        /// Ends the attack cycle and is scheduled through Invoke by ProcessFire. The pedestrian
        /// pool hears only about player gunshots, not punches.
        /// </summary>
        void SetIdleState()
        {
            isProcessing = false;
            if (currentWeaponIndex >= 0)
            {
                myAnim.SetBool("isDoubleHandedWeapon", allWeapons[currentWeaponIndex].isDoubleHandedWeapon);
                if (isPlayer)
                {
                    PedistriansPool.instance.ShotFiredByPlayer();
                }
            }
        }

        /// <summary>
        /// Returns Dot(Cross(forward, dir), up) on the flattened direction, the sine of the yaw
        /// angle: a target straight to the right gives 1, one straight ahead gives 0. A zero
        /// direction normalises to zero and gives 0, which ends any turning loop. For AI,
        /// GangsterBehavior wins over CharacterAIControl when both exist, because it is read last.
        /// </summary>
        float GetCrossProductWithTarget()
        {
            Vector3 directionToTarget = Vector3.zero;
            if (isPlayer)
            {
                directionToTarget = aimHandler.GetTargetDirection(transform.position);
            }
            else
            {
                if (GetComponent<CharacterAIControl>())
                {
                    directionToTarget = GetComponent<CharacterAIControl>().GetTargetDirection(transform.position);
                }
                if (GetComponent<GangsterBehavior>())
                {
                    directionToTarget = GetComponent<GangsterBehavior>().GetTargetDirection(transform.position);
                }
            }
            directionToTarget.y = 0;
            directionToTarget.Normalize();
            return Vector3.Dot(Vector3.Cross(transform.forward, directionToTarget), transform.up);
        }
        /// <summary>
        /// The shoot pose turns on when the player is still (input magnitude under 0.1) with a
        /// locked aim, and off once they move. Without a lock or weapon, it is forced off.
        /// </summary>
        public void HandleUserInput(Vector3 translateValue)
        {
            if (isPlayer)
            {
                if (isWeaponEquipped && aimHandler.isAimLocked)
                {
                    if (!isShootPoseActive)
                    {
                        if (translateValue.magnitude < 0.1f)
                        {
                            SwitchShootPoseActiveState();
                        }
                    }
                    else
                    {
                        if (translateValue.magnitude > 0.1f)
                        {
                            SwitchShootPoseActiveState();
                        }
                    }
                }
                else
                {
                    if (isShootPoseActive)
                    {
                        SwitchShootPoseActiveState();
                    }
                }
            }
        }
        void SwitchShootPoseActiveState()
        {
            isShootPoseActive = !isShootPoseActive;
        }

        /// <summary>
        /// Valid only when currentWeaponIndex is 0 or more; at -1 the array access throws.
        /// </summary>
        public Weapon CurrentWeapon
        {
            get
            {
                return allWeapons[currentWeaponIndex];
            }
        }

        public void TakeMeleeDamage()
        {
            if (!isPlayer)
            {
                // Only an attack still turning toward its target is cancelled; once SetIdleState
                // is pending, the cycle ends on its own.
                if (isProcessing && !IsInvoking("SetIdleState"))
                {
                    StopCoroutine(fireCoroutine);
                    isProcessing = false;
                }
                ToggleAim(false);
                myAnim.SetTrigger("GetDamage");
            }
        }

        /// <summary>
        /// Player punches hit the locked target when it is within 5 units and in front (positive
        /// dot). HealthEnemy targets also get a hit reaction.
        /// </summary>
        void MeleeDamageEnemy()
        {
            if (isPlayer)
            {
                if (aimHandler.isAimLocked && aimHandler.aimTarget)
                {
                    DebugNew.Log("Has Target");
                    if (Vector3.Distance(aimHandler.aimTarget.transform.position, transform.position) < 5f)
                    {
                        if (Vector3.Dot((aimHandler.aimTarget.transform.position - transform.position).normalized, transform.forward) > 0f)
                        {
                            DebugNew.Log("Gangster Choo 2!");
                            if (aimHandler.aimTarget.GetComponent<CharacterHealthManager>())
                            {
                                DebugNew.LogError("Making Damage: 20 to " + aimHandler.aimTarget.gameObject.name);
                                aimHandler.aimTarget.GetComponent<CharacterHealthManager>().ApplyDamage(20, DamageType.Melee);
								SoundManager.Instance.PlayPunchSound();
                            }
                            else if (aimHandler.aimTarget.GetComponent<HealthEnemy>())
                            {
                                aimHandler.aimTarget.GetComponent<HealthEnemy> ().ApplyDamage (gameObject, 20, 0, false);
                                if(aimHandler.aimTarget && aimHandler.aimTarget.GetComponent<WeaponsHandler>())
                                {
                                    aimHandler.aimTarget.GetComponent<WeaponsHandler>().TakeMeleeDamage();
                                }
                                SoundManager.Instance.PlayPunchSound();
                            }
                            else
                            {
                                DebugNew.LogError("No Health script found!");
                            }
                        }
                    }
                }
            }
            else
            {
                if (Vector3.Distance(ManagerOperations.instance.player.transform.position, transform.position) < 3f)
                {
                    // AI punches need the player within 3 units and within 60 degrees of forward,
                    // since a dot above 0.5 between unit vectors means an angle under 60 degrees.
                    if (Vector3.Dot((ManagerOperations.instance.player.transform.position - transform.position).normalized, transform.forward) > 0.5f)
                    {
						SoundManager.Instance.PlayPunchSound();
						ManagerOperations.instance.player.GetComponent<CharacterHealthManager>().ApplyDamage(meleeSystem.punchDamage, DamageType.Melee);
                    }
                }
            }
        }
        void Update()
        {
            // While attack is held, continuous-fire weapons refire whenever the previous cycle
            // ends, and the aim tracking below is skipped.
            if (isPlayer && HUDMenuEventListner.isAttack)
            {
                if (!isProcessing && currentWeaponIndex >=0 && CurrentWeapon.isContinuousFiring)
                {
                    OnFireButtonPressed();
                }
                return;
            }
            if(!isProcessing && isPlayer)
            {
                if (isShootPoseActive && aimHandler.isAimLocked && aimHandler.switchToLockMode && aimHandler.targetTransform != null)
                {
                    float cross = GetCrossProductWithTarget();
                    // Before aiming starts, the player sidesteps until the angle to the target is
                    // small. Once aiming, it keeps easing its rotation 25 percent of the way
                    // toward the target each frame.
                    if (myTPC != null && !isAiming && Mathf.Abs(cross) > 0.05f)
                    {
                        ToggleAim(false);
                        myTPC.Move(transform.right * cross, false, false);
                    }
                    else
                    {
                        Vector3 targetPos = aimHandler.targetTransform.position;
                        targetPos.y = transform.position.y;
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position, Vector3.up), 0.25f);
                        ToggleAim(true);
                    }
                }
                else
                {
                    ToggleAim(false);
                }
            }
        }
        /// <summary>
        /// Uses the same turning rule as the aim tracking in Update, but without a
        /// ThirdPersonCharacter it eases the rotation directly instead of sidestepping.
        /// </summary>
        void UpdateAim()
        {
            if (isPlayer)
            {
                if (isShootPoseActive && aimHandler.isAimLocked && aimHandler.switchToLockMode)
                {
                    if (myTPC)
                    {
                        float cross = GetCrossProductWithTarget();
                        if (myTPC != null && !isAiming && Mathf.Abs(cross) > 0.05f)
                        {
                            ToggleAim(false);
                            myTPC.Move(transform.right * cross, false, false);
                        }
                        else
                        {
                            Vector3 targetPos = aimHandler.targetTransform.position;
                            targetPos.y = transform.position.y;
                            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position, Vector3.up), 0.25f);
                            ToggleAim(true);
                        }
                    }
                    else
                    {
                        Vector3 targetPos = aimHandler.targetTransform.position;
                        targetPos.y = transform.position.y;
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetPos - transform.position, Vector3.up), 0.25f);
                        ToggleAim(true);
                    }
                }
                else
                {
                    ToggleAim(false);
                }
            }
        }
        public void ToggleAim(bool isAim)
        {
            // Fetches the Animator lazily, so calls made before Start still work.
            if (myAnim == null)
            {
                myAnim = GetComponent<Animator>();
            }
            isAiming = isAim;
            // Unarmed characters toggle the melee stance. Armed ones toggle aim, and for the
            // player also the weapon's hand IK and its idle or shoot mesh.
            if (currentWeaponIndex == -1)
            {
                myAnim.SetBool("isMeleeFight", isAim);
            }
            else
            {

				myAnim.SetBool("isAim", isAim);
                if (isPlayer)
                {
                    CurrentWeapon.Toggle_WeaponIK(isAim);
                    ToggleDualTransform(isAim ? 1 : 0);
                }
            }
        }
    }
}
