/*
 * Every frame the engine-sound group is shown only while a level is playing and the scene is
 * neither a demo nor paused. This is done by toggling the parent of the idle engine sound.
 */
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
				bool engineSoundOn = !(ManagerOperations.instance.isDemoScene || ManagerOperations.instance.gamePaused);
				engineSoundOn = engineSoundOn && ManagerOperations.instance.levelPlaying;
				vehicleControl.carSounds.IdleEngine.gameObject.transform.parent.gameObject.SetActive (engineSoundOn);
			}
		}
	}
}
