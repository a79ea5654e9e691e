/// <summary>
/// Two modes; SMART_CAR_AI is value 0, so an unset field starts with it.
/// </summary>
public enum Mode
{
    SMART_CAR_AI,
    VEHICLE_FOLLOW_INPUT
}
