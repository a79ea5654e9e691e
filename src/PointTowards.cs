using UnityEngine;

public class PointTowards : MonoBehaviour {

    public Transform target;
	
	// Update is called once per frame
	void Update () {
	    
        if(target)
        {
          transform.LookAt(target);
        }
	}
}
