/*
 * Runs a single pedestrian. Awake caches its components, and Start passes its target, self and
 * weapon to the Behavior Designer tree. Entering a PedistrianPoint trigger picks the waypoint list
 * of that path, sometimes reversing it, and starts the tree. Update turns the Animator on only
 * near the camera view. ResetValues resets the pedestrian and hands it to the spawner for
 * relocation, either when it leaves a PedestriansRemove area or when HealthEnemy.Hidebody recycles
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

public class PedistrianScript : MonoBehaviour
{
    [HideInInspector] public Animator mAnim;
    [HideInInspector] public HealthEnemy mHealth;
    [HideInInspector] public BehaviorTree pedestrianBehavior;
    [HideInInspector] public GangsterPedistrianSpwanner spawner;
    [HideInInspector] public Rigidbody mRigidbody;

    public List<GameObject> pointsObject;
    [Header("GameObjects")]
    public GameObject target;
    [HideInInspector] public GameObject self;
    public GameObject weapon;

    [HideInInspector, Header("Bools")]
    public bool IsEmergency;
    /// <summary>
    /// runAway blocks path pickup in OnTriggerEnter.
    /// </summary>
    [HideInInspector]
    public bool isHit, runAway;
    public bool isRespawned;
    /// <summary>
    /// Set after a path is picked and cleared on leaving a PedistrianPoint, so a single point is
    /// handled only once per visit.
    /// </summary>
    [HideInInspector]
    public bool repeatCheck;
    /// <summary>
    /// Set on leaving a PedestriansRemove area and cleared by ResetValues.
    /// </summary>
    private bool readyToDie;
    public bool isLady;

    private PedistriansHandler _handler;



    void Awake()
    {
        mAnim = GetComponent<Animator>();
        mHealth = GetComponent<HealthEnemy>();

        pedestrianBehavior = GetComponent<BehaviorTree>();
        mRigidbody = GetComponent<Rigidbody>();
    }

    // Use this for initialization
    void Start()
    {
        repeatCheck = false;
        if (pedestrianBehavior)
        {
            // The tree receives these references once, at Start.
            pedestrianBehavior.SetVariableValue("Target", target);
            pedestrianBehavior.SetVariableValue("Self", self);
            pedestrianBehavior.SetVariableValue("Weapon", weapon);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Camera.main == null)
        {
            return;
            //return if no camera is available  
        }

        //Animate only while the object is near the main camera's view  
        bool isvisible = Camera.main.WorldToViewportPoint(transform.position).z > -5 &&
           Camera.main.WorldToViewportPoint(transform.position).x > -5 &&
           Camera.main.WorldToViewportPoint(transform.position).x < 5 &&
           Camera.main.WorldToViewportPoint(transform.position).y > -5 &&
           Camera.main.WorldToViewportPoint(transform.position).y < 5;
        // Viewport x and y are 0–1 on screen and z is the distance in front of the camera. The
        // test therefore keeps animating objects up to five viewport widths or heights beyond the
        // view, and up to 5 units behind the camera.
        if (isvisible)
        {
            mAnim.enabled = true;
        }
        else
        {
            mAnim.enabled = false;
        }
    }

    /// <summary>
    /// Puts the pedestrian back to a fresh walking state and asks the spawner to relocate it; the
    /// mesh reappears 2 s later. If a PedestrianTalkTrigger exists and the player is inside it,
    /// nothing happens. Only the branch without a talk trigger schedules CheckTeleport.
    /// </summary>
    public void ResetValues()
    {

        if (GetComponent<PedestrianTalkTrigger>())
        {
            if (!GetComponent<PedestrianTalkTrigger>().isPlayerInTrigger)
            {
                runAway = false;
                isRespawned = false;
                readyToDie = false;
                repeatCheck = false;

                pedestrianBehavior.SetVariableValue("IsHit", false);
                pedestrianBehavior.SetVariableValue("IsEmergency", false);

                if (!mHealth)
                {
                    mHealth = GetComponent<HealthEnemy>();
                }
                mHealth.Reset_AnimatorValue();
                // Health is set to a flat 100 here rather than to HealthEnemy's captured starting
                // value.
                mHealth.health = 100;
                pedestrianBehavior.enabled = false;
                // With false this only clears the attacked flag and re-enables the Animator.
                mHealth.Threatened_Status(false);

                if (_handler == null)
                {
                    _handler = FindObjectOfType<PedistriansHandler>();
                }

                if (_handler != null)
                {
                    _handler.spwannerScript.SpawnNewPedestrians(this.gameObject);
                }

                StartCoroutine(EnableEnemyAfterDelay());
            }
        }
        else
        {

            runAway = false;
            isRespawned = false;
            readyToDie = false;
            repeatCheck = false;

            pedestrianBehavior.SetVariableValue("IsHit", false);
            pedestrianBehavior.SetVariableValue("IsEmergency", false);

            if (!mHealth)
            {
                mHealth = GetComponent<HealthEnemy>();
            }
            mHealth.Reset_AnimatorValue();
            mHealth.health = 100;
            pedestrianBehavior.enabled = false;
            mHealth.Threatened_Status(false);

            if (_handler == null)
            {
                _handler = FindObjectOfType<PedistriansHandler>();
            }

            if (_handler != null)
            {

                _handler.spwannerScript.SpawnNewPedestrians(this.gameObject);
                // Starts the CheckTeleport retry loop 2.5 s after the first relocation request.
                Invoke("CheckTeleport", 2.5f);
            }

            StartCoroutine(EnableEnemyAfterDelay());
        }
    }

    private IEnumerator EnableEnemyAfterDelay()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<HealthEnemy>().EnableEnemy();
    }



    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("PedestriansRemove"))
        {
            // This runs unless readyToDie and isRespawned are both already true.
            if (!readyToDie || !isRespawned)
            {
                readyToDie = true;
                ResetValues();
            }
        }
        if (other.CompareTag("PedistrianPoint"))
        {
            repeatCheck = false;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            // The pedestrian stops while touching the player and resumes at 0.5 when contact ends.
            GetComponent<Animator>().SetFloat("Forward", 0f);
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            GetComponent<Animator>().SetFloat("Forward", 0.5f);
        }
    }
    public GameObject TestPlayer;

    void OnTriggerEnter(Collider other)
    {

        // The player object is looked up by tag once and cached.
        if (TestPlayer == null)
        {
            TestPlayer = GameObject.FindGameObjectWithTag("Player");
        }


        if (other.CompareTag("PedistrianPoint") && !repeatCheck && !runAway)
        {
            if (Vector3.Distance(transform.position, TestPlayer.transform.position) > 70f)
            {
            }
            // Range(0, 6) gives 0–5, so in 2 of 6 entries the path manager's own direction is
            // reversed before its points are read.
            if (Random.Range(0, 6) <= 1)
            {
                other.transform.parent.GetComponent<SWS.PathManager>().InverseDirection();
                pointsObject = other.transform.parent.GetComponent<SWS.PathManager>().GetPathPointsGameobjects();
            }
            else if (other.transform.parent.GetComponent<SWS.PathManager>())
            {
                pointsObject = other.transform.parent.GetComponent<SWS.PathManager>().GetPathPointsGameobjects();
            }
            // When no path manager is found, pointsObject keeps the list from the previous point.
            if (pointsObject != null)
            {
                pedestrianBehavior.SetVariableValue("TargetPoints", pointsObject);
            }

            if (pedestrianBehavior)
            {
                pedestrianBehavior.enabled = true;
            }

            repeatCheck = true;
        }
    }

    /// <summary>
    /// Asks the spawner to relocate this pedestrian every 2 s until isRespawned becomes true.
    /// </summary>
    void CheckTeleport()
    {
        if (!isRespawned)
        {
            spawner.SpawnNewPedestrians(this.gameObject);
            Invoke("CheckTeleport", 2f);

        }
    }
}
