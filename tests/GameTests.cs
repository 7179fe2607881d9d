/*
 * Plays the example scene as a player would. Each test rebuilds the scene, clicks buttons by
 * object name through Scene.Click, and advances time with Scene.Wait or Player.RunFrame. It then
 * checks game state, playing sounds and the captured console log. Build leaves the scene inactive
 * so a test can change settings before Activate wakes it; Launch does both at once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Drives the example's scene as a player does: clicks by name, frames for time. The engine's state
// is static, so the tests stay in one class and run one at a time.
public class GameTests
{
	Scene scene;
	StringWriter console = new StringWriter();

	BondGame game { get { return scene.game; } }
	BondAudioPlayer audio { get { return scene.audioPlayer; } }
	RewardedVideoController controller { get { return scene.controller; } }

	// A fresh scene, built but not yet awake, on cleared saved state unless a restart keeps it.
	void Build(bool clearPrefs = true)
	{
		// Player.objects is static, so the previous test's objects would otherwise keep receiving
		// frames and win clicks by name. Destroyed cameras also count as null, which lets the new
		// MainCamera become Camera.main.
		foreach (GameObject go in Player.objects.ToArray())
			UnityEngine.Object.Destroy(go);
		if (clearPrefs)
			PlayerPrefs.DeleteAll();
		// xUnit makes a new instance per test, so each test starts with an empty writer. It is set
		// before the scene is built, so all of that scene's output lands in it.
		Console.SetOut(console);
		scene = new Scene();
	}

	void Launch(bool clearPrefs = true)
	{
		Build(clearPrefs);
		scene.Activate();
	}

	void Click(params string[] names)
	{
		foreach (string name in names)
			Assert.True(scene.Click(name), name);
	}

	LockItem Part(GameObject[] list, int index) { return list[index].GetComponent<LockItem>(); }
	string[] Playing(AudioSource source) { return source.playing.Select(clip => clip.name).ToArray(); }
	string Log { get { return console.ToString(); } }

	[Fact]
	public void StartShowsTheSelectScreenWithTheFirstPartOfEachList()
	{
		// Screen is static, so the value is reset first; only then does the check prove this
		// launch set NeverSleep.
		Screen.sleepTimeout = 0;
		Launch();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(game.selectContainer.activeSelf);
		Assert.False(game.resultContainer.activeSelf);
		Assert.True(game.gunPartList01[0].activeSelf && game.gunPartList02[0].activeSelf && game.gunPartList03[0].activeSelf);
		Assert.Equal("+300", controller.rewardAmountLabel.text);
	}

	[Fact]
	public void SwitchingShowsTheNextPartAndStartOnlyWhileAllShownPartsAreAvailable()
	{
		Launch();
		// Next1 shows Barrel2, which is locked on start, so Start turns grey and refuses clicks. A
		// second Next1 reaches the unlocked Barrel3, and Back1 returns to Barrel2, turning the
		// collider off again.
		Click("Next1");
		Assert.False(game.gunPartList01[0].activeSelf);
		Assert.True(game.gunPartList01[1].activeSelf);
		Assert.Equal(Color.gray, game.start.GetComponent<UI2DSprite>().color);
		Assert.False(scene.Click("Start"));
		Click("Next1");
		Assert.Equal(Color.white, game.start.GetComponent<UI2DSprite>().color);
		Assert.True(game.start.GetComponent<BoxCollider>().enabled);
		Click("Back1");
		Assert.False(game.start.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void EachSwitcherWrapsAtBothEndsOfItsOwnList()
	{
		Launch();
		// Back from index 0 wraps to each list's last index: 3 barrels give 2, 2 grips give 1, 4
		// stocks give 3. Next from those wraps every list back to 0.
		Click("Back1", "Back2", "Back3");
		Assert.Equal(new[] { 2, 1, 3 }, new[] { game.indexPart01, game.indexPart02, game.indexPart03 });
		Click("Next1", "Next2", "Next3");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { game.indexPart01, game.indexPart02, game.indexPart03 });
		Assert.True(game.gunPartList03[0].activeSelf);
		Assert.False(game.gunPartList03[3].activeSelf);
	}

	[Fact]
	public void StartBuildsTheGunFromTheShownParts()
	{
		Launch();
		// Two Next1 clicks reach Barrel3, while grip and stock stay at their first part, hence
		// barrel3, grip1, stock1.
		Click("Next1", "Next1", "Start");
		Assert.Equal(new[] { "barrel3", "grip1", "stock1" }, new[] { game.resultPart01, game.resultPart02, game.resultPart03 }.Select(s => s.sprite2D.name));
		Assert.False(game.selectContainer.activeSelf);
		Assert.True(game.resultContainer.activeSelf);
		Assert.Equal(new[] { "result" }, Playing(audio.oneShotSoundsSource));
	}

	[Fact]
	public void StartWithALockedPartShownOnlyPlaysTheFailedSound()
	{
		Build();
		// Barrel1 is normally unlocked; locking it before Activate makes the first shown part
		// locked.
		Part(game.gunPartList01, 0).lockOnStart = true;
		scene.Activate();
		Click("Start");
		Assert.Equal(new[] { "failed" }, Playing(audio.oneShotSoundsSource));
		Assert.True(game.selectContainer.activeSelf);
		Assert.False(game.resultContainer.activeSelf);
		Assert.Null(game.resultPart01.sprite2D);
	}

	[Fact]
	public void LockStateIsReadSavedAndKeptAcrossARestart()
	{
		Launch();
		// Barrel1 has itemIndex 1 and starts unlocked, so it is saved as 1; Barrel2 starts locked
		// and shows its own icon.
		Assert.Equal(1, PlayerPrefs.GetInt("lockitem_1"));
		Click("Next1");
		Assert.False(Part(game.gunPartList01, 1).available);
		Assert.True(Part(game.gunPartList01, 1).lockUI.activeSelf);
		PlayerPrefs.SetInt("lockitem_2", 1);

		// Keeping the prefs file makes the saved 1 for Barrel2 unlock it after the restart.
		// Stock3, reached by two Next3 clicks, then shows the controller's shared lockUI instead
		// of its own icon.
		Build(false);
		Part(game.gunPartList03, 2).useGlobalLock = true;
		scene.Activate();
		Click("Next1", "Next3", "Next3");
		Assert.True(Part(game.gunPartList01, 1).available);
		Assert.False(Part(game.gunPartList01, 1).lockUI.activeSelf);
		Assert.True(controller.lockUI.activeSelf);
	}

	[Fact]
	public void LockDialogYesPlaysTheVideoAndUnlocksThePartWhileNoKeepsItLocked()
	{
		Launch();
		Click("Next1", "Barrel2Lock", "No");
		Assert.False(controller.lockDialogUI.activeSelf);
		Assert.False(Part(game.gunPartList01, 1).available);
		// Yes plays the stub video, seen in the log, then unlocks Barrel2 and saves 1 under
		// lockitem_2, its itemIndex.
		Click("Barrel2Lock", "Yes");
		Assert.False(controller.lockDialogUI.activeSelf);
		Assert.Contains("success", Playing(controller.aSource));
		Assert.Contains("Ad video rewarded-video is shown", Log);
		Assert.True(Part(game.gunPartList01, 1).available);
		Assert.Equal(1, PlayerPrefs.GetInt("lockitem_2"));
		// Stock3's video works because FireAdClosed asked for the next load after the first one.
		// Grip2, declined, stays locked.
		Click("Next2", "Grip2Lock", "No", "Next3", "Next3", "Stock3Lock", "Yes");
		Assert.False(Part(game.gunPartList02, 1).available);
		Assert.True(Part(game.gunPartList03, 2).available);
	}

	[Fact]
	public void RewardDialogYesPaysTheTimeBasedItemAndHidesItsGiftForTheWait()
	{
		Launch();
		Click("Gift", "RewardNo");
		Assert.False(controller.rewardDialogUI.activeSelf);
		Click("Gift", "RewardYes");
		Assert.False(controller.rewardDialogUI.activeSelf);
		// Exactly one such line is expected after a single RewardYes.
		Assert.Single(Log.Split('\n'), line => line.Contains("[Error] Uncomments strings under this Log!"));
		Assert.False(scene.freeReward.giftButton.activeSelf);
		// TimeBasedItem counts waitTime down by Time.deltaTime; the extra second keeps float sums
		// from stopping just short.
		scene.Wait(scene.freeReward.waitTime + 1);
		Assert.True(scene.freeReward.giftButton.activeSelf);
	}

	[Fact]
	public void EachDialogsVideoPaysOnlyItsOwnItem()
	{
		Launch();
		Click("Gift", "RewardNo", "Next1", "Barrel2Lock", "Yes");
		Assert.True(Part(game.gunPartList01, 1).available);
		Assert.DoesNotContain("[Error]", Log);
		// After Grip2's dialog is declined, the video comes from the gift, so Grip2 stays locked
		// and the error line appears.
		Click("Next2", "Grip2Lock", "No", "Gift", "RewardYes");
		Assert.False(Part(game.gunPartList02, 1).available);
		Assert.Contains("[Error]", Log);
	}

	[Fact]
	public void WithoutRewardedVideoNoVideoLoadsAndEveryPartStillGetsItsLockState()
	{
		Build();
		// A part enabled before the controller woke waits for its load event.
		LockItem early = new GameObject("EarlyPart").AddComponent<LockItem>();
		early.useGlobalLock = false;
		early.lockUI = new GameObject("EarlyLock");
		scene.adMob.useRewardBasedVideo = false;
		scene.Activate();
		Assert.DoesNotContain("Rewarded video loaded", Log);
		Assert.False(controller.gameObject.activeSelf);
		Assert.True(early.available);
		Assert.False(early.lockUI.activeSelf);
		Click("Next1");
		Assert.True(Part(game.gunPartList01, 1).lockUI.activeSelf);
	}

	[Fact]
	public void ClearPrefsOnStartForgetsWhatWasSaved()
	{
		Build();
		PlayerPrefs.SetInt("lockitem_2", 1);
		// Set before Activate so the saved unlock of Barrel2 is wiped when the scene starts.
		scene.controller.clearPrefsOnStart = true;
		scene.Activate();
		Click("Next1");
		Assert.False(Part(game.gunPartList01, 1).available);
	}

	[Fact]
	public void AudioPlayerPlaysOneShotsAndLoopsAndSetsTheirSources()
	{
		Launch();
		audio.PlaySound(game.failedSound);
		Assert.Equal(new[] { "failed" }, Playing(audio.oneShotSoundsSource));
		audio.PlayLoopSound(game.resultSound);
		audio.PlayLoopSound(game.failedSound, 0, "engine");
		scene.Wait(2);
		Assert.False(audio.oneShotSoundsSource.isPlaying);
		Assert.Equal(new[] { "result" }, Playing(audio.loopSoundSource));
		AudioSource named = Player.objects.Single(go => go.name == "LoopSoundObject_engine").GetComponent<AudioSource>();
		audio.SetLoopVolume(0.5f);
		audio.SetLoopPitch(2);
		audio.MuteSounds(true);
		Assert.Equal(new[] { 0.5f, 0.5f, 2 }, new[] { audio.loopSoundSource.volume, named.volume, audio.loopSoundSource.pitch });
		Assert.True(audio.oneShotSoundsSource.mute && audio.loopSoundSource.mute);
		audio.StopLoopSound("engine");
		// The == operator treats a destroyed object as null; Assert.Null checks the reference and
		// would fail here.
		Assert.True(named == null);
		audio.StopLoopSound();
		Assert.False(audio.loopSoundSource.isPlaying);
	}

	[Fact]
	public void OneShotsDoNotOverlapUnknownClipsWarnAndStopCancelsADelayedLoop()
	{
		Launch();
		audio.PlaySound(game.resultSound);
		// A second one-shot while the first still plays is dropped.
		audio.PlaySound(game.failedSound);
		Assert.Equal(new[] { "result" }, Playing(audio.oneShotSoundsSource));
		audio.PlaySound(new AudioClip { name = "missing" });
		Assert.Contains("[Warning] Can't find audioclip with name : missing", Log);

		// Stopping at 0.5 s cancels a loop that was set to start after 1 s; the repeat with no
		// stop starts within the 1.5 s wait.
		audio.PlayLoopSound(game.resultSound, 1);
		scene.Wait(0.5f);
		audio.StopLoopSound();
		scene.Wait(1);
		Assert.False(audio.loopSoundSource.isPlaying);
		audio.PlayLoopSound(game.resultSound, 1);
		scene.Wait(1.5f);
		Assert.Equal(new[] { "result" }, Playing(audio.loopSoundSource));
	}

	[Fact]
	public void StoreButtonOpensTheStorePageAndHidesWithoutAndroid()
	{
		Launch();
		// The Store object has no Button, so this click reaches its OpenUrl component through
		// SendMessage.
		Click("Store");
		Assert.Contains("[Open URL] " + scene.store.andoidURL, Log);
		Build();
		scene.store.android = false;
		scene.Activate();
		Assert.False(scene.store.gameObject.activeSelf);
	}

	[Fact]
	public void ViewportFitsTheResultCameraBetweenItsCorners()
	{
		Launch();
		Click("Start");
		// The result container was inactive until Start, and frames skip inactive objects, so one
		// more frame lets the viewport fit its camera.
		Player.RunFrame(Scene.FrameTime);
		Camera camera = scene.viewport.GetComponent<Camera>();
		// The main camera maps the corners to pixels (100, 400) and (600, 100) on the 1000x500
		// screen. Taken as fractions, that gives x 0.1, y 0.2, width 0.5 and height 0.6.
		Assert.Equal(new Rect(0.1f, 0.2f, 0.5f, 0.6f), camera.rect);
		Assert.Equal(0.6f, camera.orthographicSize);
	}
}
