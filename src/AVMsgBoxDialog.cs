using System;
using UnityEngine;

/// <summary>
/// The view of an AVMsgBox: title and message labels, and the OK or YES/NO buttons, each on a
/// child object. Only the buttons of the box's type are active.
/// </summary>
public class AVMsgBoxDialog : MonoBehaviour
{
	public tk2dTextMesh TitleLabel;
	public tk2dTextMesh MessageLabel;
	public tk2dUIItem OkButton;
	public tk2dUIItem YesButton;
	public tk2dUIItem NoButton;

	private Action<AVMsgBoxResponse> m_Callback;
	private bool m_Answered;

	public void Setup(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
	{
		m_Callback = callback;
		TitleLabel = AddChild<tk2dTextMesh>("Title");
		TitleLabel.text = title;
		MessageLabel = AddChild<tk2dTextMesh>("Message");
		MessageLabel.text = message;
		OkButton = AddChild<tk2dUIItem>("OkButton");
		OkButton.OnClick += () => Answer(AVMsgBoxResponse.OK);
		YesButton = AddChild<tk2dUIItem>("YesButton");
		YesButton.OnClick += () => Answer(AVMsgBoxResponse.YES);
		NoButton = AddChild<tk2dUIItem>("NoButton");
		NoButton.OnClick += () => Answer(AVMsgBoxResponse.NO);
		OkButton.gameObject.SetActive(type == AVMsgBoxType.OK);
		YesButton.gameObject.SetActive(type == AVMsgBoxType.YES_NO);
		NoButton.gameObject.SetActive(type == AVMsgBoxType.YES_NO);
	}

	private T AddChild<T>(string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.parent = transform;
		return child.AddComponent<T>();
	}

	/// <summary>
	/// Only the first tap counts, since the object is destroyed at the end of the frame.
	/// </summary>
	private void Answer(AVMsgBoxResponse response)
	{
		if (m_Answered)
		{
			return;
		}
		m_Answered = true;
		AVMsgBox.Close(this, response, m_Callback);
	}
}
