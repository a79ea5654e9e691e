/// <summary>
/// Three car states, STATIC, CHASING and ARRIVED, numbered 0 to 2.
/// </summary>
public enum CarStates
{
    STATIC,
    CHASING,
    ARRIVED
}
