/// <summary>
/// Four sides; Left is value 0, so an unset field starts as Left.
/// </summary>
public enum InfoState
{
    Left,
    Right,
    Top,
    Bottom
}
