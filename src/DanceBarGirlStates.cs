/// <summary>
/// Four dance bar girl states, with idle (0) as the default value.
/// </summary>
public enum DanceBarGirlStates
{
    idle,
    walkingTowardsDance,
    dance,
    walkingTowardsIdle
}
