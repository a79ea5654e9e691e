using UnityEngine;

public class LookAtMainCamera:MonoBehaviour{
	Camera mainCamera;
	
	// Update is called once per frame
	void Update () {
		if(mainCamera){
			transform.LookAt (mainCamera.transform.position);
		}else{
			// Camera.main can be null, so the lookup is retried each frame until a tagged camera
			// exists.
			mainCamera = Camera.main;
		}
	}
}
