/*
 * The three sources of damage: melee, weapons and vehicles.
 */
namespace WelviRa
{
	public enum DamageType
	{
		Melee,
		Weapon,
		Vehicle
	}
}
