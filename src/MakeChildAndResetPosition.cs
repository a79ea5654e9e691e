/*
 * At start, reparents the given object under this one with zero local position, identity rotation
 * and zero scale. It disables the object's collider, physics and GS_Driver where present, keeping
 * the object inactive during the changes and reactivating it afterwards.
 */
using UnityEngine;

public class MakeChildAndResetPosition : MonoBehaviour {

	public GameObject forGameObject;

	// Use this for initialization
	void Start () {
		forGameObject.SetActive (false);
		forGameObject.transform.SetParent (transform);
		forGameObject.transform.localPosition = Vector3.zero;
		
		forGameObject.transform.localRotation = Quaternion.identity;
		forGameObject.transform.localScale = Vector3.zero;

		if (forGameObject.GetComponent<Collider> ()) {
			forGameObject.GetComponent<Collider> ().enabled = false;
		}
		if (forGameObject.GetComponent<Rigidbody> ()) {
			forGameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}
		if (forGameObject.GetComponent<GS_Driver> ()) {
			forGameObject.GetComponent<GS_Driver> ().enabled = false;
		}
		forGameObject.SetActive (true);
	}
	
}
