/*
 * Holds the health and death logic for a pedestrian or gangster character. Weapon hits go through
 * ApplyDamage and vehicle impacts through ApplyCarDamage. Any hit makes Threatened_Status choose a
 * reaction: become a gangster, cower, or flee. Each reaction first detaches the object from the
 * pedestrian system with SeparateThisAndCreateAnotherInstance, which asks the pool for a
 * replacement. Once detached, Update destroys the object when the player gets far away. Deaths
 * raise Constants.PedestriansKilled, and every even count alerts police. Each death spawns a cash
 * pickup.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using BehaviorDesigner.Runtime;
using UnityStandardAssets.Characters.ThirdPerson;

public class HealthEnemy : MonoBehaviour
{
    /// <summary>
    /// Copied from PedistrianScript in Awake; it picks the female or male shout and hurt sounds.
    /// </summary>
    private bool isLady = false;
    public bool isAlive = true;

    private Animator m_Animator;
    public BehaviorTree pedestrianBehavior;

    public NavMeshAgent mAgent;
    /// <summary>
    /// The starting health captured in Awake; DeathHandling and Reset_AnimatorValue restore from
    /// it.
    /// </summary>
    private int totalhealth = 100;
    public int health = 100;
    public bool attacked;
    public bool neverDie = false;
    public bool isPedestrian = false;

    public GameObject ragdoll;
    public GameObject mesh;
    public Transform robotDriver;

    public bool targetAttackerOnDamage = false;
    public bool destroyOnDeath = false;

    public bool isGangster;

    /// <summary>
    /// Radius within which a waiting gangster turns hostile in Update.
    /// </summary>
    float sightDistance = 5f;

    public bool islookingForPlayer = false;

    public bool getScaredOnAttack = true;

    public bool willShoot = false;

    /// <summary>
    /// Set once by SeparateThisAndCreateAnotherInstance. It stops reactions repeating and switches
    /// Update to distance-based despawning.
    /// </summary>
    bool anotherInstanceCreated = false;

    /// <summary>
    /// Filled by a fast vehicle collision and given to every body of the ragdoll spawned by the
    /// parameterless InstantiateRagdoll; it stays zero otherwise.
    /// </summary>
    Vector3 ragdollVelocity;

    Transform playerTransform;

    void Awake()
    {
        // The tag is matched exactly as spelled here.
        if(tag == "Pedistrian")
        isPedestrian = true;

        m_Animator = GetComponent<Animator>();
        pedestrianBehavior = GetComponent<BehaviorTree>();
        mAgent = GetComponent<NavMeshAgent>();
        totalhealth = health;

        // The integer Range returns 0 or 1, so about half of the characters cower when threatened
        // and the rest flee.
        getScaredOnAttack = Random.Range(0, 2) == 0;

        // Requires a PedistrianScript on the same object.
        isLady = GetComponent<PedistrianScript>().isLady;
    }

    public void Threatened_Status(bool threatened)
    {

        // Re-enables the Animator because PedistrianScript.Update switches it off when the
        // character is far from the camera view.
        m_Animator = GetComponent<Animator>();
        m_Animator.enabled = true;
        attacked = threatened;

        // A false argument only records that the character is no longer attacked.
        if (!attacked)
            return;
        // Once detached, later hits no longer change behaviour.
        if (anotherInstanceCreated)
            return;

        

        if (isGangster)
        {
            ConvertToGangster();
            return;
        }
        else if (getScaredOnAttack)
        {
            // Cowering: the character stops in place, plays the Scared state and is detached from
            // the pool.
            if (isPedestrian)
                pedestrianBehavior.SetVariableValue("IsEmergency", threatened);
            if (mAgent && threatened)
            {
                mAgent.speed = 0f;
            }
            m_Animator.SetBool("Scared", true);
            if(!anotherInstanceCreated)
            SeparateThisAndCreateAnotherInstance();
            return;
        }
        else if (!anotherInstanceCreated)
        {
            // Fleeing: after detaching, the UpdateDestination coroutine keeps steering the
            // NavMeshAgent away from the player.
            SeparateThisAndCreateAnotherInstance();
            m_Animator.enabled = true;
            m_Animator.SetFloat("Forward", 1);
            StartCoroutine(UpdateDestination());
        }
    }

    /// <summary>
    /// Strips the components that tie this object to the pedestrian system and asks the pool to
    /// supply a replacement. This lets the object live on as a separate character.
    /// </summary>
    private void SeparateThisAndCreateAnotherInstance()
    {
        if (anotherInstanceCreated)
            return;
        Destroy(pedestrianBehavior);
        // Cancels the script's pending Invoke calls, such as CheckTeleport, before the component
        // is removed at the end of the frame.
        GetComponent<PedistrianScript>().CancelInvoke();
        Destroy(GetComponent<PedistrianScript>());

        if (GetComponent<EnemyFightHandler>())
        {
            Destroy(GetComponent<EnemyFightHandler>());
        }

        // The character at index 1 of the object's name must be a digit, or int.Parse throws. A
        // name such as "A3b" passes 3.
        PedistriansPool.instance.PoolAgain(int.Parse(gameObject.name.Substring(1, 1)));

        anotherInstanceCreated = true;
        GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Runs once a second while the agent exists. The character keeps heading to a point away from
    /// the player at speed 1, and it is destroyed once it is more than 100 units from the player.
    /// </summary>
    IEnumerator UpdateDestination()
    {
        while (mAgent)
        {
            if (Vector3.Distance(transform.position, WelviRa.ManagerOperations.instance.player.transform.position) > 100)
            {
                Destroy(gameObject);
            }

            else
            {
                mAgent.destination = PedistriansPool.instance.GetALocationAwayFromPlayer(transform.position);
                mAgent.speed = 1f;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Clears Scared first, because Threatened_Status(false) only resets the attacked flag.
    /// </summary>
    void Revoke_Threatened_Status()
    {
        m_Animator.SetBool("Scared", false);
        Threatened_Status(false);
    }

    /// <summary>
    /// Handles a weapon hit. The character turns to face the attacker and reacts as threatened. It
    /// loses health, or dies once the damage reaches its remaining health.
    /// </summary>
    public void ApplyDamage(GameObject attacker, int damage, int force, bool IsGrappleKill = false)
    {
        // neverDie removes the damage, but the turn, the threat reaction and the hit animation
        // still happen.
        if (neverDie)
        {
            damage = 0;
        }

        Vector3 lookTarget = attacker.transform.position;
        // Flattening the height keeps the turn around the vertical axis only.
        lookTarget.y = transform.position.y;
        transform.LookAt(lookTarget);

        Threatened_Status(true);

        // Values run 0–19, so "random > 10" (11–19) gives a 9-in-20 chance of a shout.
        int random = Random.Range(0, 20);

        if (health > 0)
        {
            // The test is strict, so damage equal to the remaining health kills. For example,
            // health 30 and damage 30 takes the death branch.
            if (health - damage > 0)
            {
                if (attacker.CompareTag("Player") && isPedestrian && isLady)
                {
                    if (random > 10)
                        SoundManager.Instance.LadyShouting();
                }
                else if (attacker.CompareTag("Player") && isPedestrian)
                {
                    if (random > 10)
                        SoundManager.Instance.ManShouting();
                }
                health -= damage;
            }
            else
            {
                // isAlive ensures the death steps run once, even if more hits arrive before the
                // object is gone.
                if (isAlive)
                {
                    isAlive = false;
                    if (isPedestrian && GetComponent<PedistrianScript>() != null)
                    {
                        if (isLady)
                        {
                            SoundManager.Instance.LadyShouting();
                        }
                        else
                        {
                            SoundManager.Instance.HumanCrySound();
                        }
                    }
                    else
                        SoundManager.Instance.HumanCrySound();

                    health = 0;
                    m_Animator.SetBool("Scared", false);
                    // Only characters with an AimTarget lose their agent and are destroyed after 5
                    // s. SpawnCash is scheduled at 4.5 s so it runs before that.
                    if (GetComponent<WelviRa.AimTarget>())
                    {
                        GetComponent<WelviRa.AimTarget>().DeclareDead();
                        if (mAgent)
                        {
                            mAgent.enabled = false;
                        }
                        Destroy(gameObject, 5f);
                    }
                    Invoke("SpawnCash", 4.5f);
                    m_Animator.SetBool("death", true);
                    if (GetComponent<WelviRa.GangsterBehavior>())
                    {
                        GetComponent<WelviRa.GangsterBehavior>().enabled = false;
                    }
                    // Requires a WeaponsHandler on the object.
                    GetComponent<WelviRa.WeaponsHandler>().ToggleAim(false);
                    Collider[] cols = GetComponents<Collider>();
                    for (int i = 0; i < cols.Length; i++)
                    {
                        cols[i].enabled = false;
                    }
                    GetComponent<Rigidbody>().isKinematic = true;

                    if (isPedestrian)
                        Constants.PedestriansKilled++;

                    // The count rises before the check, so the 2nd, 4th, 6th… pedestrian killed
                    // alerts police.
                    if (isPedestrian && Constants.PedestriansKilled % 2 == 0)
                    {
                        WelviRa.PoliceStation.instance.AlertPoliceNew(1f);
                    }
                }
            }
            m_Animator.SetInteger("Health", health);
            // The trigger is set only when it is not already pending, so rapid hits queue a single
            // damage reaction.
            if (!m_Animator.GetBool("GetDamage"))
            {
                m_Animator.SetTrigger("GetDamage");
            }
        }
    }

    void OnCollisionStay(Collision col)
    {
        // Forwarding contact to the enter handler lets a vehicle that is already touching still
        // kill once it speeds past the threshold.
        OnCollisionEnter(col);
    }

    void OnCollisionEnter(Collision col)
    {
        {
            if (col.gameObject.tag.Equals(Constants.tagPlayerVehicle) || col.gameObject.tag.Equals(Constants.tagTrafficVehicle) ||
                col.gameObject.tag.Equals(Constants.tagPoliceVehicle))
            {
                // Only a vehicle moving faster than 6 units per second counts. A body carrying a
                // PersonController is ignored.
                if (col.rigidbody.velocity.magnitude > 6 )
                {
                    if (col.rigidbody.GetComponent<WelviRa.PersonController>())
                        return;
                    DebugNew.LogError(col.gameObject.name + " collision with " + this.gameObject.name);
                    // The ragdoll inherits the car's velocity scaled by 1.2 with a fixed upward
                    // part. For example, (10,0,0) becomes (12,2,0).
                    ragdollVelocity = col.rigidbody.velocity;
                    ragdollVelocity *= 1.2f;
                    ragdollVelocity.y = 2;
                    DebugNew.LogError(ragdollVelocity.ToString());
                    ApplyCarDamage(gameObject, 100);
                }
            }
        }
    }

    /// <summary>
    /// Any positive damage kills outright, whatever health remains. With neverDie the damage
    /// becomes 0, so only the animator is updated.
    /// </summary>
    public void ApplyCarDamage(GameObject attackingCar, int damage)
    {
        if (neverDie)
        {
            damage = 0;
        }

        if (health > 0)
        {
            if (isAlive && damage > 0)
            {
                if (isPedestrian && isLady)
                    SoundManager.Instance.LadyHurt();
                else
                    SoundManager.Instance.ManHurt();

                isAlive = false;
                DisableEnemy();
                health = 0;

                // Requires both a CapsuleCollider and a NavMeshAgent on the object.
                GetComponent<CapsuleCollider>().enabled = true;
                GetComponent<NavMeshAgent>().enabled = false;
                DeadNow(true);
            }
            m_Animator.SetInteger("Health", health);
            if (!m_Animator.GetBool("GetDamage"))
            {
                m_Animator.SetTrigger("GetDamage");
            }
        }
    }

    /// <summary>
    /// Immediate death: counts the kill, hides the mesh, optionally spawns the ragdoll, detaches,
    /// drops cash and destroys the object at the end of the frame.
    /// </summary>
    public void DeadNow(bool spawnRagdoll)
    {
        if (isPedestrian)
            Constants.PedestriansKilled++;

        if (isPedestrian && Constants.PedestriansKilled % 2 == 0)
        {
            WelviRa.PoliceStation.instance.AlertPoliceNew(2f);
        }
        DisableEnemy();

        if (spawnRagdoll)
        {
            InstantiateRagdoll();
        }
        SeparateThisAndCreateAnotherInstance();
        SpawnCash();
        Destroy(gameObject);
    }

    /// <summary>
    /// The same steps as DeadNow, run as a coroutine. Here the police check uses the kill count
    /// even when the victim is not a pedestrian.
    /// </summary>
    IEnumerator Dead(bool spawnRagdoll)
    {
        if (isPedestrian)
            Constants.PedestriansKilled++;

        if (Constants.PedestriansKilled % 2 == 0)
        {
            WelviRa.PoliceStation.instance.AlertPoliceNew(2f);
        }
        Debug.Log("Killed");
        DisableEnemy();

        if (spawnRagdoll)
        {
            InstantiateRagdoll();
        }
        SeparateThisAndCreateAnotherInstance();
        SpawnCash();
        Destroy(gameObject);
        yield return null;
    }

    /// <summary>
    /// Death that launches the ragdoll relative to the attacker. It waits 1.5 s before the cash
    /// drop, then either destroys the object or recycles it through DeathHandling.
    /// </summary>
    IEnumerator Dead(Transform attacker, int force, bool spawnRagdoll, bool GrappleKill = false)
    {
        DisableEnemy();

        if (spawnRagdoll)
        {


            InstantiateRagdoll(attacker, force, GrappleKill);
        }

        if (isPedestrian)
            Constants.PedestriansKilled++;

        if (Constants.PedestriansKilled % 2 == 0)
        {
            WelviRa.PoliceStation.instance.AlertAllPoliceCars();
        }

        Debug.Log(Constants.PedestriansKilled + " Pedistrians");

        yield return new WaitForSeconds(1.5f);
        SpawnCash();

        if (destroyOnDeath)
        {
            Destroy(gameObject);
        }
        else
        {
            DeathHandling();
        }
    }

    void SpawnCash()
    {
        // The integer Range gives an amount from 200 to 299.
        int random = Random.Range(200, 300);
        WelviRa.ManagerOperations.instance.pickupsManager.InstantiatePickup(PickupsManager.Type.CASH, random, transform);
    }

    /// <summary>
    /// Recycles a dead character instead of destroying it. It clears animator state, restores full
    /// health, disables the colliders and the behaviour tree, and then hides the body.
    /// </summary>
    public void DeathHandling()
    {
        Reset_AnimatorValue();
        if (isPedestrian)
        {
            GetComponent<PedistrianScript>().enabled = false;
            GetComponent<EnemyFightHandler>().enabled = false;
        }

        // Requires BoxCollider, BehaviorTree and CapsuleCollider components, plus PedistrianScript
        // and EnemyFightHandler when the character is a pedestrian.
        GetComponent<HealthEnemy>().health = totalhealth;

        GetComponent<BoxCollider>().enabled = false;
        GetComponent<BehaviorTree>().enabled = false;
        GetComponent<CapsuleCollider>().enabled = false;

        Hidebody();
    }

    /// <summary>
    /// Reset animator values , just call after you finish everything
    /// </summary>
    public void Reset_AnimatorValue()
    {
        if (!m_Animator)
        {
            m_Animator = GetComponent<Animator>();
        }
        m_Animator.SetBool("DriveCar", false);
        m_Animator.SetBool("DriveBike", false);

        m_Animator.SetBool("isMeleeFight", false);
        m_Animator.SetBool("Scared", false);

        m_Animator.SetBool("isGunFight", false);
        m_Animator.SetBool("isPistol", false);
        m_Animator.SetBool("isRifle", false);
        // Health goes back to the starting value so health-based animator transitions read as
        // alive.
        m_Animator.SetInteger("Health", totalhealth);
        if (m_Animator.GetBool("GetDamage"))
        {
            m_Animator.ResetTrigger("GetDamage");
        }
    }

    /// <summary>
    /// Hides the character without deactivating it. It prefers the BoxCollider and otherwise
    /// disables the first Collider found.
    /// </summary>
    void DisableEnemy()
    {
        if(GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GetComponent<Collider>().enabled = false;
        }

        mesh.SetActive(false);
    }

    public void EnableEnemy()
    {
        // Only shows the mesh again; colliders disabled by DisableEnemy stay off.
        mesh.SetActive(true);
    }

    void Hidebody()
    {
        // Pedestrians are handed back to PedistrianScript for respawning; others are deactivated.
        if(isPedestrian)
        {
            GetComponent<PedistrianScript>().ResetValues();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void InstantiateRagdoll(bool IsGrappleKill = false)
    {
        if (ragdoll)
        {
            // The clone spawns unrotated. Every body gets light drag and ragdollVelocity, and the
            // clone is removed after 10 s.
            GameObject ragdollClone = Instantiate(ragdoll, transform.position, Quaternion.identity);
            Rigidbody[] bodies = ragdollClone.GetComponentsInChildren<Rigidbody>();

            for (int i = 0; i < bodies.Length; i++)
            {
                bodies[i].drag =  0.25f;
                bodies[i].velocity = ragdollVelocity;
            }

            Destroy(ragdollClone, 10);

            SoundManager.Instance.HumanCrySound();
        }
        else
        {
            Debug.LogError("No Ragdoll on " + gameObject.name);
        }
    }

    /// <summary>
    /// Spawns the ragdoll facing the attacker and pushes it along its negative forward axis. With
    /// an attacker on +x the push goes toward −x, away from the attacker, and a grapple kill flips
    /// it toward the attacker. The ragdoll prefab needs an AddForce component at its root.
    /// </summary>
    void InstantiateRagdoll( Transform attacker, int force, bool IsGrappleKill = false)
    {
        int direction = 1;
        if (IsGrappleKill)
            direction = -1;

        if (ragdoll)
        {
            Quaternion targetRotation = Quaternion.LookRotation(attacker.position - transform.position);

            GameObject ragdollClone = Instantiate(ragdoll, transform.position, targetRotation );
            ragdollClone.GetComponent<AddForce>().Initialize(-ragdollClone.transform.forward * direction, force);
        }
        else
        {
            Debug.LogError("No Ragdoll on " + gameObject.name);
        }
    }

    void OnDestroy()
    {
        // Keeps the spawner's live count in step whenever one of these objects is destroyed.
        if (GangsterPedistrianSpwanner.instance != null)
            GangsterPedistrianSpwanner.instance.counter--;
    }

	void Update() {
        
        if (isGangster)
        {
            // A waiting gangster turns hostile once the player is within sightDistance. The player
            // transform is cached on first use.
            if (islookingForPlayer && !anotherInstanceCreated)
            {
                if (playerTransform)
                {
                    if (Vector3.Distance(playerTransform.position, transform.position) < sightDistance)
                    {
                        ConvertToGangster();
                    }
                }
                else if(WelviRa.ManagerOperations.instance)
                {
                    playerTransform = WelviRa.ManagerOperations.instance.player.transform;
                }
            }
        }
        if (anotherInstanceCreated)
        {
            if (playerTransform)
            {
                // A detached character is removed once the player is more than 50 units away.
                if (Vector3.Distance(playerTransform.position, this.transform.position) > 50)
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                playerTransform = WelviRa.ManagerOperations.instance.player.transform;
            }
        }
    }

    /// <summary>
    /// Turns a detached character into a player-hunting fighter. It swaps in a new animator
    /// controller loaded from Resources and uses a solid capsule instead of the box colliders. The
    /// nav agent is replaced by ThirdPersonCharacter movement, and a GangsterBehavior aimed at the
    /// player is added. willShoot chooses between shooting and punching.
    /// </summary>
    void ConvertToGangster()
    {
        if (!anotherInstanceCreated)
        {
            SeparateThisAndCreateAnotherInstance();
            m_Animator.runtimeAnimatorController = Resources.Load("VegasCrimeCity/Controller/newPed") as RuntimeAnimatorController;
            GetComponent<CapsuleCollider>().enabled = true;
            GetComponent<CapsuleCollider>().isTrigger = false;
            gameObject.AddComponent<ThirdPersonCharacter>();
            GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
            GetComponent<NavMeshAgent>().enabled = false;
            BoxCollider[] box = GetComponents<BoxCollider>();
            for (int i = 0; i < box.Length; i++)
            {
                Destroy(box[i]);
            }

            gameObject.AddComponent<WelviRa.CharacterFollowInput>();
            GetComponent<WelviRa.CharacterFollowInput>().enabled = false;
            gameObject.AddComponent<WelviRa.GangsterBehavior>();
            GetComponent<WelviRa.GangsterBehavior>().enabled = true;
            GetComponent<WelviRa.GangsterBehavior>().targetTransform = WelviRa.ManagerOperations.instance.player.transform;
            if (willShoot)
            {
                GetComponent<WelviRa.GangsterBehavior>().charBehavior = CharacterBehavior.shootAttack;
            }
            else
            {
                GetComponent<WelviRa.GangsterBehavior>().charBehavior = CharacterBehavior.punchAttack;
            }
            GetComponent<CapsuleCollider>().center = new Vector3(0, 0.5f, 0);
            GetComponent<CapsuleCollider>().height = 1;
        }
    }
}
