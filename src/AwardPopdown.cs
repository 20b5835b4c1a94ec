/*
 * Shows award notifications one at a time by sliding a panel down, holding it there and sliding it
 * back, and queues later requests until the current one finishes. Each DropDownNotification
 * coroutine ends by starting the next one through ShowDropDown. The chain stops, and the busy flag
 * clears, when a coroutine finds the queue empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AwardPopdown : MonoBehaviour 
{

	Vector3 NotificationDropDownPos = new Vector3(0,-0.12f,0.2f);
	Vector3 OrigNotificationPos = new Vector3 (0,0.3f,0.2f);
	const float TWEEN_POSITION_TIME = 0.4f;
	const float TWEEN_SCALE_TIME = 0.35f;
	
	[SerializeField]
	tk2dTextMesh title;
	[SerializeField]
	tk2dTextMesh description;
	[SerializeField]
	GameObject popdownObject;
	
	bool currentlyShowingNotification = false;
	List<Notification> notificationQueue = new List<Notification>();
	
	static AwardPopdown instance;
	public static AwardPopdown Instance{get{return instance;}}
	
	void Awake () 
	{
		// Instance stays null until this runs, and the Awards Progress setter reaches the popdown
		// through it.
		instance = this;
	}




	public void ShowNotification(string title , string description)
	{
		notificationQueue.Add(new Notification(){Title =title , Description = description});
		// Starts the chain only when it is idle; otherwise the running chain picks up the new item
		// from the queue.
		if(!currentlyShowingNotification)
		{
			currentlyShowingNotification = true;
			ShowDropDown();

			
		}	
		
	}
	
	void ShowDropDown()
	{
		
		StartCoroutine(DropDownNotification(()=>{
			ShowDropDown();
		}));
	}
	
	IEnumerator DropDownNotification(System.Action finishAction)
	{
		
		if(notificationQueue.Count>0)
		{
			title.text = notificationQueue[0].Title;
			description.text = notificationQueue[0].Description;
			notificationQueue.RemoveAt(0);
			
			AVUtility.TweenPositionEaseInOut(popdownObject , TWEEN_POSITION_TIME , NotificationDropDownPos);
			// Each notification takes about 3.8 seconds: 3 seconds on screen, then 0.8 seconds to
			// slide back before the next one.
			yield return new WaitForSeconds(3f);
			AVUtility.TweenPositionEaseInOut(popdownObject , TWEEN_POSITION_TIME , OrigNotificationPos);
			yield return new WaitForSeconds(0.8f);
			finishAction();
		}
		else
		{
			currentlyShowingNotification= false;
		}
		
		
	}
	
	public class Notification
	{
		public string Title;
		public string Description;
	}



}
