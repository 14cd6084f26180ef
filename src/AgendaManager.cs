using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The session's reward books: how far the session has gone, the rewards promised in items, cash and
/// experience, and those given.
/// </summary>
public class AgendaManager : MonoBehaviour {
	public static AgendaManager manager;

	/// <summary>
	/// A reward promised in the session.
	/// </summary>
	public class RewardInfo {
		public string kind;
		public float amount;

		public RewardInfo(string kind) {
			this.kind = kind;
		}

		public void Reset() {
			amount = 0;
		}
	}

	[HideInInspector]
	public float currSessionProgress;
	public List<RewardInfo> listGivenRewards;
	public RewardInfo sessionRewardInfoItems;
	public RewardInfo sessionRewardInfoCash;
	public RewardInfo sessionRewardInfoXP;
	[HideInInspector]
	public float currMaxMultiplierGiven;

	void Awake () {
		manager = this;
		listGivenRewards = new List<RewardInfo>();
		sessionRewardInfoItems = new RewardInfo("items");
		sessionRewardInfoCash = new RewardInfo("cash");
		sessionRewardInfoXP = new RewardInfo("xp");
		currMaxMultiplierGiven = 1f;
	}

	/// <summary>
	/// Gives each promised reward, times the best multiplier given in the session.
	/// </summary>
	public void GivePromisedRewards() {
		foreach (RewardInfo info in new RewardInfo[] { sessionRewardInfoItems, sessionRewardInfoCash, sessionRewardInfoXP }) {
			if (info.amount > 0) {
				RewardInfo given = new RewardInfo(info.kind);
				given.amount = info.amount * currMaxMultiplierGiven;
				listGivenRewards.Add(given);
			}
		}
		Debug.Log("rewards given: " + listGivenRewards.Count);
	}
}
