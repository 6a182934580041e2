// Stand-in for the ad and in-app purchase service: it shows no ad and sells nothing. A purchase
// answers unpaid and a reward video answers not watched, unless a test's own call sets Paid or Watched.
using UnityEngine;

namespace UnityEngine.Advertisements { }
namespace UnityEngine.Purchasing { }

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public static bool Paid, Watched;
	public enum PageType { LvlSelection, InGame }
	public delegate void RewardVideoCallback(bool result);

	void Awake()
	{
		if (instance && instance != this) { Destroy(gameObject); return; }
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RunActions(PageType page, int level, int extra) { }

	public void BuyItem(int item, bool consume, RewardVideoCallback callback)
	{
		if (Paid && item == 2) LevelselectionPage.UNLOCK_ALL_LEVELS();
	}

	public void ShowRewardVideoWithCallback(RewardVideoCallback callback) { callback(Watched); }
}
