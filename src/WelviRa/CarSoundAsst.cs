using UnityEngine;

namespace WelviRa
{
	public class CarSoundAsst : MonoBehaviour {
		private VehicleControl vehicleControl;
		
		void Start () 
		{
			vehicleControl = GetComponent<VehicleControl> ();
		}

		void Update()
		{
			if(ManagerOperations.instance) {
				bool j = !(ManagerOperations.instance.isDemoScene || ManagerOperations.instance.gamePaused);
				j = j && ManagerOperations.instance.levelPlaying;
				vehicleControl.carSounds.IdleEngine.gameObject.transform.parent.gameObject.SetActive (j);
			}
		}
	}
}
