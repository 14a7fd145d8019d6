using UnityEngine;

/// <summary>
/// Maths for UITextGradient: a direction from an angle and a matrix from local positions into
/// gradient space.
/// </summary>
public static class UIGradientUtils
{
    /// <summary>
    /// An affine 2D transform: a 2x2 matrix and a translation column.
    /// </summary>
    public struct Matrix2x3
    {
        public float m00, m01, m02;
        public float m10, m11, m12;

        public Matrix2x3(float m00, float m01, float m02, float m10, float m11, float m12)
        {
            this.m00 = m00;
            this.m01 = m01;
            this.m02 = m02;
            this.m10 = m10;
            this.m11 = m11;
            this.m12 = m12;
        }

        public static Vector2 operator *(Matrix2x3 m, Vector2 v)
        {
            return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
        }
    }

    /// <summary>
    /// The corners of the unit quad in the order a quad's vertices come: top-left, top-right,
    /// bottom-right, bottom-left.
    /// </summary>
    public static readonly Vector2[] VerticePositions =
    {
        new Vector2(0, 1),
        new Vector2(1, 1),
        new Vector2(1, 0),
        new Vector2(0, 0),
    };

    /// <summary>
    /// The unit direction at the angle, in degrees counter-clockwise from the x axis.
    /// </summary>
    public static Vector2 RotationDir(float angle)
    {
        var radians = angle * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians));
    }

    /// <summary>
    /// Maps a position in the rect to gradient space: x runs along dir and y along dir turned a
    /// quarter counter-clockwise, each from 0 to 1 across the rect's corners. With dir (1, 0) the
    /// result is the position normalized to the rect, so y is 1 at the top.
    /// </summary>
    public static Matrix2x3 LocalPositionMatrix(Rect rect, Vector2 dir)
    {
        var cos = dir.x;
        var sin = dir.y;
        // The rect's corners reach half this far from its centre along either axis.
        var scale = 1f / (Mathf.Abs(cos) + Mathf.Abs(sin));
        // The rect's centre, in units of its size.
        var centreX = rect.x / rect.width + 0.5f;
        var centreY = rect.y / rect.height + 0.5f;

        return new Matrix2x3(
            scale * cos / rect.width, scale * sin / rect.height, 0.5f - scale * (cos * centreX + sin * centreY),
            -scale * sin / rect.width, scale * cos / rect.height, 0.5f - scale * (-sin * centreX + cos * centreY));
    }
}
