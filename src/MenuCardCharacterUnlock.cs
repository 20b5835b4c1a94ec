using UnityEngine;

/// <summary>
/// Shows the rider or bike that a full set of tokens unlocked.
/// </summary>
public class MenuCardCharacterUnlock : IMenu
{
	public tk2dUIItem ContinueButton;

	public tk2dTextMesh TitleText;

	public tk2dTextMesh NameText;

	private void Start()
	{
		ContinueButton.OnClick += ContinueOnClick;
	}

	/// <summary>
	/// Each token type stands for the rider or bike its full set unlocks.
	/// </summary>
	public void SetCharacter(Tokens.TokenType tokenType)
	{
		switch (tokenType)
		{
			case Tokens.TokenType.ERICA:
				NameText.text = CharacterData.GetDataForID(10).Name;
				break;
			case Tokens.TokenType.BUBBLES:
				NameText.text = CharacterData.GetDataForID(9).Name;
				break;
			case Tokens.TokenType.COREY:
				NameText.text = CharacterData.GetDataForID(11).Name;
				break;
			case Tokens.TokenType.ERICA_BIKE:
				NameText.text = BikeData.GetDataForID(10).Name;
				break;
			case Tokens.TokenType.BUBBLES_BIKE:
				NameText.text = BikeData.GetDataForID(9).Name;
				break;
			case Tokens.TokenType.COREY_BIKE:
				NameText.text = BikeData.GetDataForID(11).Name;
				break;
			case Tokens.TokenType.SANTA:
				NameText.text = CharacterData.GetDataForID(15).Name;
				break;
			case Tokens.TokenType.SKELETON:
				NameText.text = CharacterData.GetDataForID(16).Name;
				break;
			case Tokens.TokenType.COWBOY:
				NameText.text = CharacterData.GetDataForID(19).Name;
				break;
		}
	}

	public override void Show()
	{
		base.Show();
		TitleText.text = "解锁!";
	}

	private void ContinueOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.PopMenu();
	}

	public override void OnBackButtonPressed()
	{
		ContinueOnClick();
	}
}
