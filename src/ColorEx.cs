using UnityEngine;

public static class ColorEx
{
    /// <summary>
    /// The same colour with another alpha.
    /// </summary>
    public static Color WithAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
