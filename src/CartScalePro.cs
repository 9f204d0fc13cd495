/// <summary>
/// Plain data for one scaling phase: starting scale, scale change per second, and the scale at
/// which the phase stops.
/// </summary>
public class CartScalePro
{
    public float beginScale;
    public float scaleSpeed;
    public float targetScale;

    public CartScalePro()
    {
        this.beginScale = 0f;
        this.scaleSpeed = 0f;
        this.targetScale = 0f;
    }
}
