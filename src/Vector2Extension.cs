using UnityEngine;

/// <summary>
/// Approximate distance between two points without a square root.
/// </summary>
public static class Vector2Extension
{
    public static float FastMagnitude(this Vector2 vec1,Vector2 other)
    {
        var num = vec1.x - other.x;
        var num2 = vec1.y - other.y;
        if (num < 0f)
            num = -num;
        if (num2 < 0f)
            num2 = -num2;
        // Weights the larger axis difference more: with differences 3 and 4, 0.961 * 4 + 0.398 * 3
        // = 5.038 against an exact 5.
        if (num < num2)
            return 0.961f * num2 + 0.398f * num;
        return 0.961f * num + 0.398f * num2;
    }
}
