/// <summary>
/// Describes one speed phase: the starting speed, the step added after each interval, and how long
/// the phase lasts; interval defaults to 0.05 seconds.
/// </summary>
public class CartSpeedPro
{
    public float startSpeed;
    public float speedStep;
    public float duration;
    public float interval;

    public CartSpeedPro()
    {
        this.startSpeed = 0f;
        this.speedStep = 0f;
        this.duration = 0f;
        this.interval = 0.05f;
    }
}
