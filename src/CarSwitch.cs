/*
 * Makes one car in Cars the controlled one. The camera follows that car and takes its camera view
 * setting, while every other car loses control.
 */
using UnityEngine;

public class CarSwitch : MonoBehaviour {

	public Transform[] Cars;
	
	public Transform MyCamera;
	public  void CurrentCarActive (int current)
	{
		int count = 0;
		foreach (Transform Car in Cars)
		{
			if (current == count)
			{
				MyCamera.GetComponent<VehicleCamera>().target = Car;
				MyCamera.GetComponent<VehicleCamera>().Switch = 0;
				MyCamera.GetComponent<VehicleCamera>().cameraSwitchView = Car.GetComponent<VehicleControl>().carSetting.cameraSwitchView;
				Car.GetComponent<VehicleControl>().activeControl = true;
			}
			
			if (current != count)
			{
				Cars[count].GetComponent<VehicleControl>().activeControl = false;
			}
			
			count++;
		}
	}
	
 
}
