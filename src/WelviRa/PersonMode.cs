/*
 * A person's current activity: idle, walking freely, walking to a car, driving or busy.
 */
namespace WelviRa
{
	public enum PersonMode
	{
		Idle,
		FreeWalk,
		WalkTowardsCar,
		Drive,
		Busy
	}
}
