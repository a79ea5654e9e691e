/*
 * Flies a pooled rocket in a straight line to a world point. On its first physical hit it spawns a
 * pooled explosion, damages objects within 20 units, alerts gangsters near the player and returns
 * itself to the rocket pool a tenth of a second later. FireRocketAt must be called after taking
 * the rocket from the pool, since Update steers only by TargetPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using WelviRa;

public class RocketBehavior : MonoBehaviour {

    Rigidbody rb;

    public GameObject Explosion;
    public float RocketForceSpeed = 2.0f;
    public Collider[] colliders;
    public LayerMask EffectingObjects;
    public Vector3 TargetPosition;

    public List<GameObject> objs;
	// Use this for initialization
	void Awake ()
    {
        rb = GetComponent<Rigidbody>();
        objs = new List<GameObject>();
    }

    public void FireRocketAt(Vector3 targetPoint)
    {
        // A world point to face and fly to, not a direction vector.
        transform.rotation = Quaternion.LookRotation((targetPoint) - transform.position);
        TargetPosition = targetPoint;
    }

    void OnDisable()
    {
        // Pooled rockets are disabled on return, so clearing velocity here keeps a reused rocket
        // from carrying momentum from its last flight.
        ResetRocket();
    }

    void ResetRocket()
    {
        rb.velocity = Vector3.zero;
    }
    void Update()
    {
        // Moves at most RocketForceSpeed units per second; at 2.0 and 60 frames per second that is
        // about 0.033 units per frame, stopping exactly on the target.
        transform.position = Vector3.MoveTowards(transform.position, TargetPosition, RocketForceSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        if (!objs.Contains(col.gameObject))
        {
            objs.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (objs.Contains(col.gameObject))
        {
            objs.Remove(col.gameObject);
        }
    }
    void OnCollisionEnter(Collision col)
    {
        ManagerOperations.instance.ExplosionPool.Instantiate(col.contacts[0].point, Quaternion.identity);
        DestroyNearbyObjects();
        ManagerOperations.instance.RocketsPool.DestroyObject(gameObject, 0.1f);
        GangsterManager.instance.AlertPlayerGunShot();
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, 40f);
    }
    void DestroyNearbyObjects()
    {
        colliders = Physics.OverlapSphere(transform.position, 20,EffectingObjects);
        // Each overlapping collider is handled separately, so a vehicle with three colliders in
        // range gets TakeDamage three times.
        foreach (Collider col in colliders)
        {
            if (col.GetComponentInParent<iTsVehicleHealth>())
                col.gameObject.GetComponentInParent<iTsVehicleHealth>().TakeDamage(70, true);

            if (col.GetComponent<HealthEnemy>())
                col.gameObject.GetComponent<HealthEnemy>().ApplyDamage(ManagerOperations.instance.player.gameObject,70,150);

            if (col.GetComponent<CharacterHealthManager>() && col.gameObject.GetComponent<CharacterHealthManager>().healthType != HealthType.invincible)
                col.gameObject.GetComponent<CharacterHealthManager>().ApplyDamage(70, DamageType.Weapon);
        }
    }
}
