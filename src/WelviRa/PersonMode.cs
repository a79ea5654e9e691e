namespace WelviRa
{
	public enum PersonMode
	{
		Idle,
		FreeWalk,
		OnFoot,
		WalkTowardsCar,
		Drive,
		Busy,
		Host
	}
}
