/*
 * Trophy-screen menu whose shown code only sets its labels: Awake copies the two entries of strs
 * into texts in order, so texts must hold at most two meshes.
 */
using UnityEngine;

public class MenuTrophyScreen : IMenu
{
	public tk2dTextMesh[] texts;

	private string[] strs = new string[2] { "点击", "开始" };

	public tk2dUIItem TapToContinue;

	public tk2dTextMesh TrophyRank;

	private Vector3 InitialPlayerPos;

	private GameObject m_PlayerObject;

	public GameObject[] Trophies;

	public BMXCharaceBikeManager CharacterBikeManager;

	public GameObject CharacterHolder;

	private int activeTrophy;

	private void Awake()
	{
		InitTextByLanguage();
	}

	private void InitTextByLanguage()
	{
		int i = 0;
		for (int count = texts.Length; i < count; i++)
		{
			texts[i].text = strs[i];
		}
	}
}
