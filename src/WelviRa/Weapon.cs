/*
 * A single gun or launcher held by a character. It owns its firing cooldown, muzzle effect, sound
 * and damage, plus the hand IK and meshes shown when it is equipped. WeaponsHandler calls
 * StartFire, which schedules Fire after fireDelay and blocks further shots until fireDelay plus
 * reloadTime has passed. Fire damages whatever the player is aiming at when the passed handler is
 * the player's, and damages the player directly otherwise. The handler switches equip state, IK
 * and the idle or shoot meshes through UpdateWeaponActiveState, Toggle_WeaponIK and the Switch
 * methods.
 */
using UnityEngine;

namespace WelviRa
{
	[RequireComponent(typeof(AudioSource))]
    public class Weapon : MonoBehaviour
    {

        [Header("x: Left Hand Weight, y: Right Hand Weight")]
        public Vector2 IKWeights = new Vector2(1f, 1f);

        public bool IsRocketLauncher = false;

        public DamageType WeaponType = DamageType.Weapon;

        public bool isDoubleHandedWeapon = false;

        public bool isContinuousFiring = false;

        public bool HasDualTransform = false;

        [Header("Shoot Position & Rotation")]
        public Transform ShootMesh = null;

        [Header("Idle Position & Rotation")]
        public Transform IdleMesh = null;

        /// <summary>
        /// Time from which the next shot may start; it begins at zero, so the first call can fire.
        /// </summary>
        float lastFireCompleteTime;
        public float fireDelay = 1;
        public float reloadTime = 1;

        public Transform fireEffectsSpawnLoc;
        public Transform ShellPoint;

        public float weaponDamage = 15;

        public GameObject weaponMesh = null;

        public string actionAnimTriggerName = string.Empty;

        WeaponsHandler weaponsHandler = null;
		AudioSource aus;
        public AudioClip audioClip;

        public GameObject LeftHandIKPart;
        public GameObject RightHandIKPart;

        IKHandler ParentIK;// WARNING. Only one weapon on the Character should possess IK stuff.
        IKTargets ikTargets;

        /// <summary>
        /// Used as the index into the player's weapon data and, by WeaponsHandler, into its
        /// allWeapons array.
        /// </summary>
        public int ID;

        public bool isweaponEquipped;

        void Start()
        {
			aus = GetComponent<AudioSource> ();
            weaponsHandler = GetComponentInParent<WeaponsHandler>();

            // IK is set up only when the weapon sits under an IKHandler and both hand targets are
            // assigned; otherwise ParentIK stays null and the IK methods below do nothing.
            if(GetComponentInParent<IKHandler>() && LeftHandIKPart && RightHandIKPart)
            {
                ParentIK = GetComponentInParent<IKHandler>();
                ikTargets = new IKTargets(LeftHandIKPart.transform, RightHandIKPart.transform);
                ParentIK.InitIK(ikTargets);
            }

			// Player weapons take fire rate, reload time and damage from the saved data for their
			// ID, replacing the inspector values.
			if (weaponsHandler && weaponsHandler.isPlayer) {
				fireDelay = PlayerDataController.Instance.WeaponsList[ID].fireRate;
				reloadTime = PlayerDataController.Instance.WeaponsList[ID].reloadTime;
				weaponDamage = PlayerDataController.Instance.WeaponsList[ID].damage;
			}
        }

        public bool StartFire(WeaponsHandler handler)
        {
            weaponsHandler = handler;
            // Trace: a call at time 10 with fireDelay 1 and reloadTime 1 fires at 11 and rejects
            // further calls until 12.
            if (lastFireCompleteTime > Time.time) return false;
            // No shot is scheduled without the muzzle effect pool, and the false result lets the
            // handler release its fire lock.
            if(ManagerOperations.instance.MuzzleObjects)
            {
                Invoke("Fire", fireDelay);
                lastFireCompleteTime = Time.time + fireDelay + reloadTime;
                return true;
            }
            return false;
        }
        public void ShootMissile()
        {
            Vector3 rayCenterPos = Camera.main.transform.forward * 100;
            // The missile spawns 0.2 units ahead of the effects point along the weapon's forward
            // axis and is sent toward the position AimHandler picks.
            GameObject missile = ManagerOperations.instance.RocketsPool.Instantiate(fireEffectsSpawnLoc.position + transform.forward * 0.2f, Quaternion.identity);
            missile.GetComponent<RocketBehavior>().FireRocketAt(AimHandler.instance.ShootAtPosition());
        }

        public void Fire()
        {
            var go = ManagerOperations.instance.MuzzleObjects.Instantiate(fireEffectsSpawnLoc.position, fireEffectsSpawnLoc.rotation);
            // The muzzle effect goes back through the pool after 0.7 seconds.
            ManagerOperations.instance.MuzzleObjects.DestroyObject(go, 0.7f);
			aus.PlayOneShot (audioClip);
            if (IsRocketLauncher)
            {
                ShootMissile();
                // Rocket shots skip the direct-hit logic below.
                return;
            }
            if (weaponsHandler.isPlayer) {
				GangsterManager.instance.AlertPlayerGunShot ();
                AimHandler ah = AimHandler.instance;
                // Only the first matching health component is damaged, checked in the order
                // character, enemy, vehicle. With no aim target the shot hits nothing, and
                // HealthEnemy gets the damage truncated to an int, so 15.9 becomes 15.
                if (ah.aimTarget) {
                    if (ah.aimTarget.GetComponent<CharacterHealthManager> ()) {
                        ah.aimTarget.GetComponent<CharacterHealthManager> ().ApplyDamage(weaponDamage, WeaponType);
                    }else if(ah.aimTarget.GetComponent<HealthEnemy>())
                    {
                        ah.aimTarget.GetComponent<HealthEnemy>().ApplyDamage (gameObject, (int)weaponDamage, 0, false);
                    }
                    else if(ah.aimTarget.GetComponent<iTsVehicleHealth>())
                    {
                        ah.aimTarget.GetComponent<iTsVehicleHealth>().TakeDamage(weaponDamage, false);
                    }

                }
			} else {
				GangsterManager.instance.AlertPlayerGunShot ();
				// Non-player shots always hit the player; this method makes no range or line
				// check.
				ManagerOperations.instance.player.GetComponent<CharacterHealthManager>().ApplyDamage(weaponDamage, WeaponType);

			}
        }

        public void SwitchToIdleValues()
        {
            // Only weapons with separate idle and shoot meshes switch here; the activeSelf checks
            // skip redundant SetActive calls.
            if (HasDualTransform)
            {
                if (ShootMesh.gameObject.activeSelf)
                {
                    ShootMesh.gameObject.SetActive(false);
                }
                if (!IdleMesh.gameObject.activeSelf)
                {
                    IdleMesh.gameObject.SetActive(true);
                }

            }
        }

        public void SwitchToShootValues()
        {
            if (HasDualTransform)
            {
                if (!ShootMesh.gameObject.activeSelf)
                {
                    ShootMesh.gameObject.SetActive(true);
                }
                if (IdleMesh.gameObject.activeSelf)
                {
                    IdleMesh.gameObject.SetActive(false);
                }
            }
        }

        public void Toggle_WeaponIK(bool isActive)
        {
            if (ParentIK)
            {
                ParentIK.Toggle_IK(isActive, null);
                // The weights are reapplied after toggling, with x for the left hand and y for the
                // right.
                ParentIK.LeftHandWeight = IKWeights.x;
                ParentIK.RightHandWeight = IKWeights.y;
            }
        }

        public void UpdateWeaponActiveState(bool isActive)
        {
            isweaponEquipped = isActive;
            UpdateMeshState();
        }

        void UpdateMeshState()
        {
            // Equipping re-initialises IK with the targets built in Start and re-enables the IK
            // handler, which AssignWeapon disables; unequipping only hides the mesh.
            if (isweaponEquipped)
            {
                DebugNew.Log("Inside");
                if (ParentIK)
                {
                    ParentIK.InitIK(ikTargets);
                    ParentIK.enabled = true;
                    ParentIK.LeftHandWeight = IKWeights.x;
                    ParentIK.RightHandWeight = IKWeights.y;
                }
            }
            weaponMesh.SetActive(isweaponEquipped);
        }
    }
}
