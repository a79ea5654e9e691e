/*
 * The physics kit a vehicle runs on: EVP, RCK or Bike_MSK.
 */
namespace WelviRa
{
	public enum PhysType
	{
		EVP,
		RCK,
		Bike_MSK
	}
}
