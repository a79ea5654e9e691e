/// <summary>
/// Character behaviour values; None is 0, the default, before the two attacks.
/// </summary>
public enum CharacterBehavior
{
    None,
    punchAttack,
    shootAttack
}
