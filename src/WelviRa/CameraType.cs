/*
 * Camera modes: idle, following a person, following a car, or giving a round view.
 */
namespace WelviRa
{
	public enum CameraType
	{
		Idle,
		FollowPerson,
		FollowCar,
		GivingRoundView
	}
}
