using UnityEngine;

/// <summary>
/// Sits on the daily word's letter object: the material that shows the letter's texture.
/// </summary>
public class LetterMaterial : MonoBehaviour
{
	public Material letterMat;
}
