/*
 * Handlers for on-screen driving buttons. Each one sets a static flag on press and clears it on
 * release. Because the flags are static, any script can read them without a reference, and all
 * instances share them. The brake button drives isReverse.
 */
using UnityEngine;

namespace WelviRa
{
	public class HUDMenuListener : MonoBehaviour 
	{
		public static bool isReverse = false;
		
		public static bool isAccel = false;
		
		public static bool isLeft = false;
		
		public static bool isRight = false;
		
		public GameObject leftSteerBtn;
		
		public GameObject rightSteerBtn;
		
		public GameObject accelerateBtn;
		
		public GameObject brakeBtn;
		
		public void onPressAccelerateForward()
		{
			isAccel = true;
		}
		
		public void onReleaseAccelerateForward()
		{
			isAccel = false;
		}
		
		public void onPressBrake()
		{
			isReverse = true;
		}
		
		public void onReleaseBrake()
		{
			isReverse = false;
		}
		
		public void onPressTurnLeft()
		{
			isLeft = true;
		}
		
		public void onReleaseTurnLeft()
		{
			isLeft = false;
		}
		
		public void onPressTurnRight()
		{
			isRight = true;
		}
		
		public void onReleaseTurnRight()
		{
			isRight = false;
		}
	}
}
