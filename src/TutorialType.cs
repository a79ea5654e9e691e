/// <summary>
/// One tutorial per control it teaches, from joystick moves to shooting.
/// </summary>
public enum TutorialType
{
    JOYSTICK,
    SWIPE,
    DRIVE,
    DRAWWEAPON,
    MELEE_FIGHT,
    SHOOTING
}
