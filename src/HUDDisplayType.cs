/// <summary>
/// Which HUD display is in use; none is value 0, so an unset field starts as none.
/// </summary>
public enum HUDDisplayType
{
    none,
    AddToCart,
    GetToCounter,
    GetBilled
}
