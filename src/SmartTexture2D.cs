using UnityEngine;

/// <summary>
/// A texture holder that GUI controls draw through its Texture.
/// </summary>
public class SmartTexture2D
{
	public Texture2D Texture;
}
