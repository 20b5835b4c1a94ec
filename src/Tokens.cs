/*
 * Base for components that track one kind of token, keeping the count and a receive flag in
 * PlayerData under keys each subclass returns from TokenAmount and TokenCanReceive. Writing
 * CurrentTokens stores the value, caches it and calls MaxedOut once the cap is reached.
 */
using UnityEngine;

public abstract class Tokens : MonoBehaviour {


	public enum TokenType {
		ERICA,
		BUBBLES,
		COREY,
		ERICA_BIKE,
		BUBBLES_BIKE,
		COREY_BIKE,
		SANTA,
		SKELETON,
		COWBOY
	}

	public abstract TokenType Token{
		get;
	}
	public abstract int MaxTokens {
		get;
	}

	protected int m_CurrentTokens;
	protected bool m_CanReceive;

	public abstract string TokenCanReceive();
	public abstract string TokenAmount();

	public virtual bool CanReceive {
		get {
			return PlayerData.GetBoolSecure(TokenCanReceive(), true);
		}
		set {
			PlayerData.SetBoolSecure(TokenCanReceive(), value);
		}
	}

	public virtual int CurrentTokens {
		get {
			return PlayerData.GetIntSecure(TokenAmount());
		}
		set {
			PlayerData.SetIntSecure(TokenAmount(), value);
			m_CurrentTokens = value;

			// With MaxTokens 5, setting 5 or 7 calls MaxedOut, but 4 does not.
			if(m_CurrentTokens >= MaxTokens) {
				MaxedOut();
			}
		}
	}

	public virtual void MaxedOut() {
		Debug.Log("Not Implemented Maxed Out");
	}
}
