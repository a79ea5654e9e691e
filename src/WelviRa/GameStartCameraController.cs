/*
 * Needs a Camera on the same object. At Start, outside demo scenes, it asks whether the current
 * level number is a multiple of three, as in levels 3, 6 and 9.
 */
using UnityEngine;

namespace WelviRa
{
	[RequireComponent(typeof(Camera))]
	public class GameStartCameraController : MonoBehaviour {
		public GameObject gameObject321;
		private Camera cameraObject;
		
		void Start () 
		{
			if(!ManagerOperations.instance.isDemoScene)
			{
				IsThereANewCarEntering();
			}
		}
		
		void Update()
		{
			
		}
		
		private bool IsThereANewCarEntering()
		{
			if(UserPrefs.currentLevel % 3 == 0)
			{
				return true;
			}
			return false;
		}
	}
}
