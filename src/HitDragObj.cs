using UnityEngine;

public class HitDragObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Translate moves along each object's own backward axis by a per-frame distance. At 60 fps
	/// this one is pushed about 16.7 units and the other about 8.3.
	/// </summary>
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag.Equals ("Player2")) {
			transform.Translate (-Vector3.forward * 1000 * Time.deltaTime);
			col.gameObject.transform.Translate (-Vector3.forward * 500 * Time.deltaTime);
		}
	}
}
