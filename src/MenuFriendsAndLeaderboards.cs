/*
 * Holds the scene references and layout state for a friends and leaderboards menu. These include
 * buttons, score text meshes, medal-tier background sprites, badges, a Facebook panel and profile
 * image, and three scrollable lists with their parent transforms. The class consists only of
 * fields, constants and a nested enum; the public fields are meant to be assigned in the Unity
 * inspector.
 */
using UnityEngine;

public class MenuFriendsAndLeaderboards : IMenu
{
	public GameObject WeekOver;
	public tk2dUIItem InviteFriends;
	public tk2dUIItem InviteFriends2;
	public tk2dUIItem InviteFriends3;
	public tk2dUIItem ConnectFacebook1;
	public tk2dUIItem ConnectFacebook2;
	public tk2dUIItem ConnectFacebook3;
	public tk2dUIItem WeeklyRewardsButton;
	public tk2dTextMesh BannerText;

	private const float ScrollSpacing = 0.175f;
	private const float WeeklyScrollSpacing = 0.127f;
	private const float WeeklyLabelSpacing = 0.145f;
	
	/// <summary>
	/// Two list kinds, Prizes and HiScores; as a private nested enum it can only be referenced
	/// inside this class.
	/// </summary>
	private enum ListType
	{
		Prizes,
		HiScores
	}
	
	public tk2dUIItem Back;
	public tk2dUIItem Friends;
	public tk2dUIItem LocalLeaderboards;
	public tk2dUIItem GlobalLeaderboards;
	public tk2dUIItem CoinButton;
	public tk2dUIItem GemButton;
	public GameObject FacebookPanel;
	public tk2dTextMesh TotalCoins;
	public tk2dTextMesh TotalGems;
	public tk2dUIScrollableArea FriendsScroll;
	public tk2dUIScrollableArea ScoreScroll;
	public tk2dUIScrollableArea WeeklyScoreScroll;
	public tk2dTextMesh FriendsName;
	public tk2dTextMesh FriendsScore;

	/// <summary>
	/// Sprites come in pairs suffixed 1 and 2: a generic pair plus one pair each for Legend, Pro,
	/// SemiPro, Rookie and NoMedal.
	/// </summary>
	public tk2dSprite BackgroundPanel1;
	public tk2dSprite BackgroundPanel2;

	public tk2dSprite BackgroundPanelLegend1;
	public tk2dSprite BackgroundPanelLegend2;

	public tk2dSprite BackgroundPanelPro1;
	public tk2dSprite BackgroundPanelPro2;
	public tk2dSprite BackgroundPanelSemiPro1;
	public tk2dSprite BackgroundPanelSemiPro2;
	public tk2dSprite BackgroundPanelRookie1;
	public tk2dSprite BackgroundPanelRookie2;
	public tk2dSprite BackgroundPanelNoMedal1;
	public tk2dSprite BackgroundPanelNoMedal2;

	/// <summary>
	/// Five score meshes, one per tier from Platinum down to NoMedal, each with a Back twin
	/// declared below in the same order.
	/// </summary>
	public tk2dTextMesh PlatinumTopScore;
	public tk2dTextMesh GoldTopScore;
	public tk2dTextMesh SilverTopScore;
	public tk2dTextMesh BronzeTopScore;
	public tk2dTextMesh NoMedalTopScore;

	public tk2dTextMesh PlatinumTopScoreBack;
	public tk2dTextMesh GoldTopScoreBack;
	public tk2dTextMesh SilverTopScoreBack;
	public tk2dTextMesh BronzeTopScoreBack;
	public tk2dTextMesh NoMedalTopScoreBack;


	/// <summary>
	/// Four badges cover the ranked tiers; the labels add a fifth for NoMedal.
	/// </summary>
	public GameObject LegendBadge;
	public GameObject ProBadge;
	public GameObject SemiProBadge;
	public GameObject RookieBadge;

	public GameObject LegendLabel;
	public GameObject ProLabel;
	public GameObject SemiProLabel;
	public GameObject RookieLabel;
	public GameObject NoMedalLabel;

	public GameObject RunsPanel;

	public GameObject RunsCompletePanel;

	public GameObject FacebookImage;
	public GameObject FacebookProfileImage;
	public MeshRenderer FacebookProfileRenderer;
	public tk2dTextMesh RunsCompleteFrontText;
	public tk2dTextMesh RunsCompleteBackText;
	public tk2dTextMesh RunsFrontText;
	public tk2dTextMesh RunsBackText;
	
	public GameObject FriendsScrollObject;
	/// <summary>
	/// Each private content length sits beside its public scroll object and starts at 0 until
	/// assigned.
	/// </summary>
	private float friendsScrollContentLength;
	
	public GameObject ScoreScrollObject;
	private float ScoreScrollContentLength;
	
	public GameObject WeeklyScoreScrollObject;
	private float WeeklyScoreScrollContentLength;

	public Transform FriendsParent;
	public Transform ScoresParent;
	public Transform WeeklyScoresParent;

	private bool m_Animating = false;
	
	private bool friendsSetup = false;
}
