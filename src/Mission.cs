using UnityEngine;
using WelviRa;

/// <summary>
/// Start does nothing. The component carries no state or logic of its own.
/// </summary>
public class Mission : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
}
