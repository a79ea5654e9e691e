/// <summary>
/// Four kinds of health, with Player as value 0, so an unset field starts as Player.
/// </summary>
public enum HealthType
{
    Player,
    Cop,
    Enemy,
    invincible
}
