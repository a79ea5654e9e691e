/// <summary>
/// Kinds of mission objective, from killing a gangster to assembling a gun.
/// </summary>
public enum Task_Type
{
    KILL_GANGSTER,
    PAINT_GRAFFITTI,
    PLANT_BOMB,
    STEAL_CAR,
    ASSEMBLE_GUN
}
