/*
 * What the player is steering: a person on foot or a car.
 */
namespace WelviRa
{
	public enum ControlType
	{
		Person,
		Car
	}
}
