using UnityEngine;

public class NewVehicleUnlockedListner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickCross(){
        GameManager.Instance.ChangeState(GameManager.Instance.GetPreviousGameState());

		Destroy (this.gameObject);
	}
}
