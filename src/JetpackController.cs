using UnityEngine;

/// <summary>
/// The jetpack of the double-jump power-up, on the rider prefab. Setup puts a copy of JetpackPrefab
/// on JetpackBone (or on the rider when no bone is set), painted with the bike's texture and
/// hidden; the power-up shows it, a double jump fires its particles, and Cleanup removes it with
/// the rider.
/// </summary>
public class JetpackController : MonoBehaviour
{
	public GameObject JetpackPrefab;

	public Transform JetpackBone;

	private GameObject m_Jetpack;

	public void Setup(Transform player, Texture texture)
	{
		if (JetpackPrefab == null)
		{
			return;
		}
		m_Jetpack = Object.Instantiate(JetpackPrefab);
		m_Jetpack.transform.parent = (JetpackBone != null) ? JetpackBone : player;
		m_Jetpack.transform.localPosition = Vector3.zero;
		Renderer renderer = m_Jetpack.GetComponentInChildren<Renderer>();
		if (renderer != null)
		{
			renderer.material.SetTexture("_MainTex", texture);
		}
		m_Jetpack.SetActive(false);
	}

	public void ShowJetpack()
	{
		if (m_Jetpack != null)
		{
			m_Jetpack.SetActive(true);
		}
	}

	public void HideJetpack()
	{
		if (m_Jetpack != null)
		{
			m_Jetpack.SetActive(false);
		}
	}

	/// <summary>
	/// The flame burst of a double jump.
	/// </summary>
	public void Jump()
	{
		if (m_Jetpack != null)
		{
			ParticleSystem flames = m_Jetpack.GetComponentInChildren<ParticleSystem>();
			if (flames != null)
			{
				flames.Play();
			}
		}
	}

	public void Cleanup()
	{
		if (m_Jetpack != null)
		{
			Object.Destroy(m_Jetpack);
			m_Jetpack = null;
		}
	}
}
