/*
 * Drives the menu scene and a level through Play's scripted taps, waits and touches, then checks
 * saved PlayerPrefs values and the state of static singletons. The level-selection lock state and
 * scroll position are checked against the saved unlock count. Other tests cover selecting levels,
 * the sensitivity slider, the reward video and pausing.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// A level counts as open only when its "Unlock" child is active and its "Lock" child is
	/// inactive. Levels are 1-based, so level 1 reads AllLevels[0].
	/// </summary>
	internal static bool Open (int level) {
		return LevelselectionPage.Obj.AllLevels [level - 1].transform.FindChild ("Unlock").gameObject.activeSelf
			&& !LevelselectionPage.Obj.AllLevels [level - 1].transform.FindChild ("Lock").gameObject.activeSelf;
	}

	[Fact]
	public void LevelSelectionOpensWithTheSavedUnlockCount () {
		Play.Scene ("Menu");
		Play.Do ("tap LevelselectionPage.Open");
		Assert.True (Open (1));
		Assert.False (Open (2));
		Assert.Equal (0, LevelselectionPage.Obj.HorizontalBar.value);
		// Each pair is a saved unlock count and the scroll value expected after reopening the
		// page. With 7 unlocked the bar sits at 0.5, and with 11 it sits at 1.
		foreach (var (count, scroll) in new [] { (7, 0.5f), (11, 1f) }) {
			PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK, count);
			Play.Do ("tap LevelselectionPage.Open");
			Assert.True (Open (count));
			Assert.False (Open (count + 1));
			Assert.Equal (scroll, LevelselectionPage.Obj.HorizontalBar.value);
		}
	}

	[Fact]
	public void SelectingALevelLoadsItsThemeAndALockedOneOffersTheUnlock () {
		Play.Scene ("Menu");
		// Level 2 starts locked, so selecting it is expected to leave the Menu scene loaded.
		Play.Do ("tap LevelselectionPage.Open", "tap LevelselectionPage.SelectLevel 2");
		Assert.Equal ("Menu", Scenes.Current);
		Assert.False (Open (2));
		// With Paid set, selecting a locked level is expected to unlock everything: the saved
		// count becomes 25, level 15 shows open and the unlock-all button hides.
		AdManager.Paid = true;
		Play.Do ("tap LevelselectionPage.SelectLevel 2");
		Assert.Equal (25, PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK));
		Assert.True (Open (15));
		Assert.False (LevelselectionPage.Obj.UnlockAllBtn.activeSelf);
		Play.Do ("tap LevelselectionPage.SelectLevel 5", "wait 0.1");
		Assert.Equal ("Theme_Snow", Scenes.Current);
		Assert.Equal (5, LevelselectionPage.CurrentLevel);
		// Only the selected level's object stays active, and index 4 is level 5.
		for (int i = 0; i < 15; i++) {
			Assert.Equal (i == 4, Levelshandler.Obj.Alllevels [i].activeSelf);
		}
	}

	[Fact]
	public void TheSensitivitySliderSavesRoundedUpAndTurnsTheCameraFaster () {
		Play.Scene ("Menu");
		Play.Do ("tap SensitivitySlider.value 7.2", "tap Checkslidervalue.CheckSlidervaluefunc");
		// The slider value 7.2 is expected to be saved rounded up, as 8.
		Assert.Equal (8, PlayerPrefs.GetInt (Checkslidervalue.SensitivityVal));
		Play.Level (2);
		var turns = new float [2];
		foreach (var i in new [] { 0, 1 }) {
			// The first pass sets 1.5 and the second sets 9.5 (i * 8 + 1.5), which rounds up to
			// the 10 asserted below. The same drag is measured under each setting.
			Play.Do ("tap UIcontrol.Showpauseset", "tap SensitivitySlider.value " + (i * 8 + 1.5f), "tap Checkslidervalue.CheckSlidervaluefunc", "tap UIcontrol.Hidepauseset");
			float before = CameraControllesAssaults.myScript.rotationX;
			Play.Do ("touch 600 400 5 0 4");
			turns [i] = CameraControllesAssaults.myScript.rotationX - before;
		}
		Assert.Equal (10, Checkslidervalue.Sensitivityvalue);
		Assert.True (turns [1] > 2 * turns [0] && turns [0] > 0);
	}

	[Fact]
	public void AWatchedRewardVideoAddsCoins () {
		Play.Level (2);
		Play.Do ("tap UIcontrol.WatchvideGetReward");
		Assert.Equal ("0", Play.Text ("Coinstext"));
		// Until Watched is set, a reward tap leaves the coin text at "0".
		AdManager.Watched = true;
		Play.Do ("tap UIcontrol.WatchvideGetReward");
		Assert.Equal (1000, PlayerPrefs.GetInt (StoreManager.COINS));
		Assert.Equal ("1000", Play.Text ("Coinstext"));
	}

	[Fact]
	public void PauseStopsTheTimerAndHomeOpensTheLevelSelection () {
		Play.Level (2);
		// After 1.5 s of play and a 3 s pause the timer reads 1:28, so paused time is not counted.
		// One more second of play brings it to 1:27.
		Play.Do ("wait 1.5", "tap UIcontrol.Showpauseset", "wait 3");
		Assert.Equal ("1:28", Play.Text ("Timertext"));
		Play.Do ("tap UIcontrol.Hidepauseset", "wait 1");
		Assert.Equal ("1:27", Play.Text ("Timertext"));
		Play.Do ("tap UIcontrol.Showpauseset", "tap UIcontrol.Gotohomenow", "wait 0.1");
		Assert.Equal ("Menu", Scenes.Current);
		// Going home from pause is expected to restore timeScale to 1 and show the level selection
		// page instead of the main menu page.
		Assert.Equal (1, Time.timeScale);
		Assert.True (LevelselectionPage.Obj.gameObject.activeSelf);
		Assert.False (UIManager.Obj.Menupage.activeSelf);
	}
}
