/*
 * Shows the name of the rider or bike that a full token set unlocked. The caller passes the token
 * type to SetCharacter, which looks the name up in CharacterData or BikeData. Show sets only the
 * title, and continue or the back key pops the menu.
 */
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
		// The handler is subscribed once in Start, so showing the menu again adds no second
		// handler.
		ContinueButton.OnClick += ContinueOnClick;
	}

	/// <summary>
	/// Each token type stands for the rider or bike its full set unlocks.
	/// </summary>
	public void SetCharacter(Tokens.TokenType tokenType)
	{
		// Rider tokens look up CharacterData and bike tokens look up BikeData by the matching
		// BMXCharacterBikeIds; the BUBBLES tokens use the MONKEY ids. Any token type not listed
		// leaves NameText as it was.
		switch (tokenType)
		{
			case Tokens.TokenType.ERICA:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.ERICA).Name;
				break;
			case Tokens.TokenType.BUBBLES:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.MONKEY).Name;
				break;
			case Tokens.TokenType.COREY:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.COREY).Name;
				break;
			case Tokens.TokenType.ERICA_BIKE:
				NameText.text = BikeData.GetDataForID(BMXCharacterBikeIds.ERICA_BIKE).Name;
				break;
			case Tokens.TokenType.BUBBLES_BIKE:
				NameText.text = BikeData.GetDataForID(BMXCharacterBikeIds.MONKEY_BIKE).Name;
				break;
			case Tokens.TokenType.COREY_BIKE:
				NameText.text = BikeData.GetDataForID(BMXCharacterBikeIds.COREY_BIKE).Name;
				break;
			case Tokens.TokenType.SANTA:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.SANTA).Name;
				break;
			case Tokens.TokenType.SKELETON:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.SKELETON).Name;
				break;
			case Tokens.TokenType.COWBOY:
				NameText.text = CharacterData.GetDataForID(BMXCharacterBikeIds.COWBOY).Name;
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
		// The back key works as continue, with the same sound and pop.
		ContinueOnClick();
	}
}
