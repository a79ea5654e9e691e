// Base of the game's managers: the one instance in the scene, found again once the cached one is destroyed.
using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
