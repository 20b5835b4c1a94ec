/*
 * Prepares the in-game friends panel at the start of a run. StartRun resets the friend index, runs
 * clear-then-setup while setupFriends is false, and hides FriendsPanel. Reset clears the flag and
 * runs that pair unconditionally.
 */
using UnityEngine;

public class InGameFacebookFriends : MonoBehaviour 
{
	bool setupFriends = false;

    public GameObject FacebookProfileImage;

	public tk2dTextMesh ScoreText;

	public Transform FriendsPanel;

	int currentFriend = 0;

    public GameObject LegendBadge, ProBadge, SemiProBadge, RookieBadge;

	void ClearFriends()
	{
	}

	void Start()
	{
	}

	public void Reset()
	{
		currentFriend = 0;	 
		setupFriends = false;

		ClearFriends();
		SetupFriends();
	}

	public void StartRun()
	{
        currentFriend = 0;

		if (!setupFriends)
		{
			ClearFriends();
			SetupFriends();
		}

        // FriendsPanel must be assigned, or this line throws when StartRun runs.
        FriendsPanel.gameObject.SetActive(false);
	}
	
	void Update()
	{

	}
		
	void SetupFriends()
	{        
    }
}
