/*
 * Approximates distance between two points without a square root: 0.961 times the larger gap plus
 * 0.398 times the smaller; gaps 3 and 4 give 5.038, not 5.
 */
using UnityEngine;

public static class Vector2Extension
{
    public static float FastMagnitude(this Vector2 vector,Vector2 other)
    {
        var dx = vector.x - other.x;
        var dy = vector.y - other.y;
        if (dx < 0f)
            dx = -dx;
        if (dy < 0f)
            dy = -dy;
        if (dx < dy)
            return 0.961f * dy + 0.398f * dx;
        return 0.961f * dx + 0.398f * dy;
    }
}
