/*
 * Runs an enemy's combat state machine each frame. The enemy idles, waits until the player is
 * within sightDistance, walks toward the target through CharacterFollowInput, then stops and
 * attacks once in range. Attacks go through the WeaponsHandler on the same object, with melee as
 * weapon index -1 and shooting as index 0; the handler's isProcessing flag decides when the next
 * attack step may run. Leaving range clears the animator bool and sends the state back to walking.
 * When targetTransform is empty, the player is used.
 */
using UnityEngine;
namespace WelviRa
{
    [RequireComponent(typeof(CharacterFollowInput))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(WeaponsHandler))]
    public class GangsterBehavior : MonoBehaviour
    {
        public CharacterBehavior charBehavior;
        public CharacterAction charAction = CharacterAction.walkTowardsTarget;

        public float sightDistance = 10.0f;
        public float ShootDistance = 25;
        public Transform targetTransform;
        public LayerMask buildingLayer;

        private CharacterFollowInput characterFollow;
        private WeaponsHandler weaponsHandler;
        private Animator m_Anim;
        [HideInInspector]
        public float nextAttactTime;

        void Awake()
        {
            characterFollow = GetComponent<CharacterFollowInput>();
            weaponsHandler = GetComponent<WeaponsHandler>();
            m_Anim = GetComponent<Animator>();
        }
        public void Alert()
        {
            // Skips the sight check and any idle state, sending the character straight toward its
            // target.
            charAction = CharacterAction.walkTowardsTarget;
        }

        void Update()
        {
            if (targetTransform == null)
            {
                targetTransform = ManagerOperations.instance.player.transform;
            }
            switch (charAction)
            {
                case CharacterAction.idle:
                    // This runs only on the first idle frame, because the follower is disabled
                    // right after.
                    if (characterFollow.enabled)
                    {
                        characterFollow.ResetMove();
                        characterFollow.enabled = false;
                    }
                    break;

                case CharacterAction.lookingForTarget:

                    if (Vector3.Distance(targetTransform.position, transform.position) < sightDistance)
                    {
                        charAction = CharacterAction.walkTowardsTarget;
                    }
                    break;

                case CharacterAction.walkTowardsTarget:
                    if (!characterFollow.enabled)
                    {
                        // The follower gets the target only when it is being re-enabled, not on
                        // every walking frame.
                        characterFollow.targetTransform = targetTransform;
                        characterFollow.enabled = true;
                    }
                    switch (charBehavior)
                    {
                        case CharacterBehavior.punchAttack:
                            if (CanPunch())
                            {
                                // Following stops as soon as the attack state starts, so the
                                // character attacks from where it stands.
                                charAction = CharacterAction.performingAction;
                                characterFollow.enabled = false;
                            }
                            break;

                        case CharacterBehavior.shootAttack:
                            if (CanShoot())
                            {
                                charAction = CharacterAction.performingAction;
                                characterFollow.enabled = false;
                            }
                            break;

                        case CharacterBehavior.None:
                            break;
                    }
                    break;

                case CharacterAction.performingAction:
                    switch (charBehavior)
                    {
                        case CharacterBehavior.punchAttack:
                            // A new attack step starts only once the handler has finished the
                            // previous punch or shot. AssignWeapon(-1) selects the unarmed slot
                            // and turns aim off, and the melee bool set just after turns the
                            // stance back on.
                            if (weaponsHandler.isProcessing == false)
                            {
                                weaponsHandler.AssignWeapon(-1);
                                if (CanPunch())
                                {
                                    m_Anim.SetBool("isMeleeFight", true);
                                    LookAtTarget();
                                    weaponsHandler.OnFireButtonPressed();
                                }
                                else
                                {
                                    m_Anim.SetBool("isMeleeFight", false);
                                    charAction = CharacterAction.walkTowardsTarget;
                                }
                            }
                            break;

                        case CharacterBehavior.shootAttack:

                            if (weaponsHandler.isProcessing == false)
                            {
                                // Index 0 is the first entry of the handler's allWeapons array.
                                weaponsHandler.AssignWeapon(0);
                                if (CanShoot())
                                {
                                    m_Anim.SetBool("isAim", true);
                                    LookAtTarget();
                                    weaponsHandler.OnFireButtonPressed();
                                }
                                else
                                {
                                    m_Anim.SetBool("isAim", false);
                                    charAction = CharacterAction.walkTowardsTarget;
                                }
                            }
                            break;
                        case CharacterBehavior.None:
                            break;
                    }
                    break;
            }
        }

        void LookAtTarget()
        {
            // The height is flattened so the character turns only about its vertical axis.
            Vector3 lookAtPosition = targetTransform.position;
            lookAtPosition.y = transform.position.y;
            transform.LookAt(lookAtPosition);
        }

        bool CanPunch()
        {
            // Squared distances avoid a square root, so Constants.sqrDistPunchAttack must hold the
            // squared punch range.
            if (Vector3.SqrMagnitude(targetTransform.position - transform.position) < Constants.sqrDistPunchAttack)
            {
                return true;
            }
            return false;
        }
        public void ReCalculateShootingDistance()
        {
            // Shifts the range by a random amount in [-5, 3]: starting from 25 it ends between 20
            // and 28, and repeated calls keep adding up.
            ShootDistance += Random.Range(-5f, 3f);
        }
        bool CanShoot()
        {
            // With ShootDistance 25 the limit is 625, so a target 20 units away (400) passes here
            // and then still needs a clear line.
            if (Vector3.SqrMagnitude(targetTransform.position - transform.position) < ShootDistance * ShootDistance)
            {
                return !IsBuildingOnThePath(transform.position, targetTransform.position);
            }
            return false;
        }

        bool IsBuildingOnThePath(Vector3 startPos, Vector3 endPos)
        {
            // The ray stops at the target's distance, so buildings behind the target do not block
            // the shot.
            Ray path = new Ray(startPos, endPos - startPos);
            return Physics.Raycast(path, Vector3.Distance(startPos, endPos), buildingLayer);
        }

        /// <summary>
        /// WeaponsHandler uses this to turn the character toward its target; with no target set, it
        /// falls back to the player.
        /// </summary>
        public Vector3 GetTargetDirection(Vector3 fromPos)
        {
            if (targetTransform)
            {
                return targetTransform.position - fromPos;
            }
            else
            {
                return ManagerOperations.instance.player.transform.position - fromPos;
            }
        }
        public void AlertPlayerGunShot()
        {
        }
    }
}
