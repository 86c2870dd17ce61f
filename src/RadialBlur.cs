/// <summary>
/// Radial blur image effect on the UI camera, switched on and off by the UI managers.
/// </summary>
public class RadialBlur : ImageEffectBase
{
}
