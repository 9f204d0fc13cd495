/*
 * Tests whether a position lies within the inclusive ConstManager x and y bounds; z is ignored.
 */
using UnityEngine;

public class CalculateManager
{
    //检查player和monster是否在屏幕内
    public static bool IsInScreen(Vector3 position)
    {
        return (position.y <= ConstManager.maxY && position.y >= ConstManager.minY && position.x >= ConstManager.minX && position.x <= ConstManager.maxX);
    }
}
