/// <summary>
/// Camera mode enum with no named values; its default is zero.
/// </summary>
public enum CameraMode
{
}
