/*
 * Shows a tutorial prompt on levels 1 to 3 of episode 1 and otherwise goes straight to normal
 * play. On a tutorial level it shows its first child, hides the HUD and joystick, idles the camera
 * and sets the hint text. The skip button, or any other level at Start, restores the camera path,
 * HUD and round-view camera and then destroys this object.
 */
using UnityEngine;

namespace WelviRa
{
	public class Tutorial : MonoBehaviour
	{
		public GameObject Joystick;
		public GameObject cameraAnimationPath;

		void Start ()
		{
			StartTutorial ();
		}

		public void StartTutorial()
		{
			if((UserPrefs.currentLevel == 1) && (UserPrefs.currentEpisode == 1))
			{
				// The first child must be the prompt panel holding the UILabel found below.
				transform.GetChild(0).gameObject.SetActive (true);
				ManagerOperations.instance.HUD.gameObject.SetActive (false);
				Camera.main.GetComponent<CameraController> ( ).cameraType = CameraType.Idle;
				GetComponentInChildren<UILabel> ( ).text = "Destroy enemy car to complete the level!";
				Joystick.SetActive (false);
			}
			else if((UserPrefs.currentLevel == 2) && (UserPrefs.currentEpisode == 1))
			{
				transform.GetChild(0).gameObject.SetActive (true);
				ManagerOperations.instance.HUD.gameObject.SetActive (false);
				Camera.main.GetComponent<CameraController> ( ).cameraType = CameraType.Idle;
				GetComponentInChildren<UILabel> ( ).text = "Find closest car and press enter button!";
				Joystick.SetActive (false);
			}
			else if((UserPrefs.currentLevel == 3) && (UserPrefs.currentEpisode == 1))
			{
				transform.GetChild(0).gameObject.SetActive (true);
				ManagerOperations.instance.HUD.gameObject.SetActive (false);
				Camera.main.GetComponent<CameraController> ( ).cameraType = CameraType.Idle;
				GetComponentInChildren<UILabel> ( ).text = "Switch your car when health is low!";
				Joystick.SetActive (false);
			}

			else
			{
				cameraAnimationPath.SetActive (true);
				transform.GetChild(0).gameObject.SetActive (false);
				ManagerOperations.instance.HUD.gameObject.SetActive (true);
				Camera.main.GetComponent<CameraController> ( ).cameraType = CameraType.GivingRoundView;
				// Removes the tutorial object once normal play is set up.
				Destroy (gameObject);
			}
		}

		public void OnClickSkipTutorial()
		{
			// Reverses every change made for a tutorial level, including the hidden joystick,
			// before removing this object.
			Joystick.SetActive (true);
			cameraAnimationPath.SetActive (true);
			transform.GetChild(0).gameObject.SetActive (false);
			ManagerOperations.instance.HUD.gameObject.SetActive (true);
			Camera.main.GetComponent<CameraController> ( ).cameraType = CameraType.GivingRoundView;
			Destroy (gameObject);
		}

	}
}
