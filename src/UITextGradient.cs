/*
 * Mesh effect that multiplies each vertex colour by a blend of two colours along a direction set
 * by an angle.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
	[Range(-180, 180)]
	public float m_angle = 0;

	public Color m_color1 = Color.white;
	public Color m_color2 = Color.white;

	public override void ModifyMesh(VertexHelper vh)
	{
		if(!enabled) {
			return;
		}

		Rect bounds = graphic.rectTransform.rect;
		Vector2 normalizedDir1 = UIGradientUtils.RotationDir(m_angle);

		// Now we need to transform normalized local-space position into the texture space
		UIGradientUtils.Matrix2x3 gradientSpace1 = UIGradientUtils.LocalPositionMatrix(new Rect(0, 0, 1 , 1), normalizedDir1);

		UIVertex vert = new UIVertex();
		for(int i = 0; i < vh.currentVertCount; ++i) {
			vh.PopulateUIVertex(ref vert, i);

			// The gradient position comes from the vertex index modulo 4, looked up in a fixed
			// corner table, not from the vertex's real position, so it repeats for every group of
			// four vertices.
			Vector2 localPos = UIGradientUtils.VerticePositions[i%4];

			Vector2 pos1 = gradientSpace1 * localPos;

			// Lerp clamps pos1.y, so 0 gives m_color2 and 1 gives m_color1, and the result tints
			// the existing colour.
			vert.color *= Color.Lerp(m_color2, m_color1, pos1.y);

			vh.SetUIVertex(vert, i);
		}
	}
}
