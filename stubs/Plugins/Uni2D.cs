// Stand-in for Uni2D: the sprite component keeps its tint and has a sprite animation that can be played.
// Nothing is drawn or animated.
using UnityEngine;

/// <summary>Uni2D sprite: keeps its tint (under both spellings the game uses) and owns its animation.</summary>
public class Uni2DSprite : MonoBehaviour
{
	/// <summary>Sprite tint (Color32 values convert to it).</summary>
	public Color color = Color.white;

	/// <summary>The same tint as <see cref="color"/>.</summary>
	public Color Color
	{
		get { return color; }
		set { color = value; }
	}

	/// <summary>The sprite's animation player.</summary>
	public Uni2DSpriteAnimation spriteAnimation = new Uni2DSpriteAnimation();
}

/// <summary>Uni2D sprite animation player (nothing is animated).</summary>
public class Uni2DSpriteAnimation
{
	/// <summary>Plays the animation.</summary>
	public void Play()
	{
	}
}
