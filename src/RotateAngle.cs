using UnityEngine;

/// <summary>
/// Pairs a start and an end Euler angle vector, both zero by default.
/// </summary>
public class RotateAngle
{
    public Vector3 startAngle;
    public Vector3 endAngle;

    public RotateAngle()
    {
        this.startAngle = default(Vector3);
        this.endAngle = default(Vector3);
    }
}
