/*
 * Fires pooled rockets from the right wing when the "Missile" button is pressed while the
 * helicopter is airborne. Start must run first, since it fetches the HelicopterController that
 * Update reads.
 */
using UnityEngine;
using WelviRa;

public class HelicopterFightHandler : MonoBehaviour {

    public HelicopterController Controller;

    public GameObject BallisticMissile;
    public GameObject RightWingShootPoint;
    public GameObject _Camera;
    public Camera camController;
    public float Force = 5.0f;
    public Vector3 DirectionOffset;

    public LayerMask AttackObjects;
	// Use this for initialization
	private void Start () 
    {
        Controller = GetComponent<HelicopterController>();
        camController = Camera.main;
        _Camera = camController.gameObject;
    }

    public void ShootMissile()
    {
        var targetPoint = Camera.main.transform.forward * 100;
        // Takes a rocket from the shared pool at the wing point; FireRocketAt then turns it toward
        // the world point AimHandler returns and sets that point as its destination.
        var rocket = ManagerOperations.instance.RocketsPool.Instantiate(RightWingShootPoint.transform.position, Quaternion.identity);
        rocket.GetComponent<RocketBehavior>().FireRocketAt(AimHandler.instance.ShootAtPosition());
    }

    // Update is called once per frame
    private void Update ()
    {
        if (CnControls.CnInputManager.GetButtonDown("Missile") && Controller.IsOnGround == false)
            ShootMissile();
    }
}
