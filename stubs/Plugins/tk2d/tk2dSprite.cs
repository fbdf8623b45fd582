// Stand-in for 2D Toolkit (tk2dSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition, tk2dCamera): sprites remember what they show; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name = "";
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public void UnloadTextures() { }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public bool FlipX;
	tk2dSpriteCollectionData m_Collection;
	tk2dSpriteDefinition m_Sprite = new tk2dSpriteDefinition();

	public tk2dSpriteDefinition CurrentSprite { get { return m_Sprite; } }

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		m_Collection = newCollection;
		m_Sprite = new tk2dSpriteDefinition { name = spriteName };
	}

	// A blank collection has no names: the sprite is known by its id.
	public void SetSprite(tk2dSpriteCollectionData newCollection, int spriteId) { SetSprite(newCollection, spriteId.ToString()); }
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}
