using UnityEngine;

/// <summary>
/// Screen proportions reduced to the smallest whole numbers, e.g. 1024x768 gives (4, 3).
/// </summary>
public static class AspectRatio
{
    public static Vector2 GetAspectRatio(int width, int height)
    {
        int divisor = GreatestCommonDivisor(width, height);
        return new Vector2(width / divisor, height / divisor);
    }

    private static int GreatestCommonDivisor(int a, int b)
    {
        while (b != 0)
        {
            int rest = a % b;
            a = b;
            b = rest;
        }
        return a;
    }
}
