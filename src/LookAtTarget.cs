/*
 * Turns this object toward target in each LateUpdate, then adds anglesAdjustment to pitch and yaw
 * and zeroes roll. Without a target, it takes the player from WelviRa.ManagerOperations when that
 * exists and skips turning for that frame.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour 
{
	public Transform target = null;
	public Vector3 anglesAdjustment;

	public LookAtTarget() 
	{
	}
    
    private void Start()
    {

    }
	
	private void LateUpdate() 
	{
		if (target == null)
		{
			if (WelviRa.ManagerOperations.instance)
				target = WelviRa.ManagerOperations.instance.player.transform;

			return;
		}

		transform.LookAt (target);
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + anglesAdjustment.x, transform.localEulerAngles.y + anglesAdjustment.y, 0);
	}

	public void SetTarget(Transform target)
	{
		this.target = target;
	}

   

}
