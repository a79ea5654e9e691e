using UnityEngine;

public class LevelManager : MonoBehaviour {

	/// <summary>
	/// Static, so these flags are shared by all instances and last for the whole session.
	/// </summary>
	public static bool OnHouseJob = false;
	public static bool OnOfficeJob;
	public static bool OnBankJob;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}





}
