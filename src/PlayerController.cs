/*
 * Swaps the walking player and main camera for a drinking or dancing version when a trigger calls
 * in, then a coroutine restores walking after 10 s. Starting one activity disables its own
 * trigger's collider and enables the other's, so drinking and dancing alternate instead of
 * repeating.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	public  GameObject DancingPlayer;
	public  GameObject DrinkingPlayer;
	public  GameObject WalkingPlayer;
	public Camera  PlayerCamera;
	public Camera  DrinkingCamera;
	public Camera  DancingCamera;
	public  GameObject DrinkingTrigger;
	public  GameObject DancingTrigger;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void StartDrinking()
	{
		DrinkingTrigger.GetComponent<BoxCollider>().enabled = false;
		WalkingPlayer.SetActive(false);
		PlayerCamera.gameObject.SetActive(false);
		DrinkingCamera.gameObject.SetActive(true);
		DrinkingPlayer.SetActive(true);
		DancingTrigger.GetComponent<BoxCollider>().enabled = true;
		StartCoroutine(StopDrinking());
	}

	/// <summary>
	/// After 10 s, re-enables walking and the player camera and hides the drinking versions; the
	/// trigger colliders keep the state that StartDrinking set.
	/// </summary>
	IEnumerator StopDrinking()
	{
		yield return new WaitForSeconds(10.0f);
		WalkingPlayer.SetActive(true);
		PlayerCamera.gameObject.SetActive(true);
		DrinkingCamera.gameObject.SetActive(false);
		DrinkingPlayer.SetActive(false);
	}

	public void StartDancing()
	{
		DrinkingTrigger.GetComponent<BoxCollider>().enabled = true;
		WalkingPlayer.SetActive(false);
		PlayerCamera.gameObject.SetActive(false);
		DancingCamera.gameObject.SetActive(true);
		DancingPlayer.SetActive(true);
		DancingTrigger.GetComponent<BoxCollider>().enabled = false;
		StartCoroutine(StopDancing());
	}
	
	/// <summary>
	/// Restores walking the same way after 10 s; the drinking trigger stays enabled for the next
	/// visit.
	/// </summary>
	IEnumerator StopDancing()
	{
		yield return new WaitForSeconds(10.0f);
		WalkingPlayer.SetActive(true);
		PlayerCamera.gameObject.SetActive(true);
		DancingCamera.gameObject.SetActive(false);
		DancingPlayer.SetActive(false);
	}
}
