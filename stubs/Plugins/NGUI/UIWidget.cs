// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel): they hold their values; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { Center, Right }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
	public bool m_GrayScale;

	// The project's own patch of NGUI: draws the sprite in grey.
	public void GrayScale(bool arg_Gray) { m_GrayScale = arg_Gray; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UIAtlas : MonoBehaviour
{
	Texture m_Texture;
	public Texture texture { get { return m_Texture ?? (m_Texture = new Texture2D(1, 1)); } }
}

public class UIPanel : UIRect
{
	public static int nextUnusedDepth;

	float m_Alpha = 1f;
	public int depth;
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;

	public override float alpha { get { return m_Alpha; } set { m_Alpha = value; } }

	public void Refresh() { }
}
