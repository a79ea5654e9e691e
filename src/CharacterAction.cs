/// <summary>
/// Four character action values, from idle (0) to performingAction (3).
/// </summary>
public enum CharacterAction
{
    idle,
    lookingForTarget,
    walkTowardsTarget,
    performingAction
}
