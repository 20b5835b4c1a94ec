using System;
using UnityEngine;

/// <summary>
/// A material whose texture is loaded from Resources only while its environment is in use.
/// </summary>
[Serializable]
public class AVSmartMaterial
{
	public Material Material;
	public string TexturePath;
	private Texture2D m_Texture;

	public void Load()
	{
		m_Texture = Resources.Load(TexturePath, typeof(Texture2D)) as Texture2D;
		if (Material != null)
		{
			Material.SetTexture("_MainTex", m_Texture);
		}
	}

	public void Unload()
	{
		if (Material != null)
		{
			Material.SetTexture("_MainTex", null);
		}
		if (m_Texture != null)
		{
			Resources.UnloadAsset(m_Texture);
			m_Texture = null;
		}
	}
}
