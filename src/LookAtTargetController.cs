using UnityEngine;

public class LookAtTargetController : MonoBehaviour {

    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;

    // Use this for initialization
	private void Start () {
	
	}

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs after Update, so it aims at where the target is this frame.
        if (Target != null)
        {
            if (smooth)
            {
                // Look at and dampen the rotation
                Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
                // At damping 6 and about 60 frames per second, each frame turns roughly a tenth of
                // the remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                // Just lookat
                transform.LookAt(Target);
            }
        }
    }
}
