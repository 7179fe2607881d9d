// The game's scene as the Unity editor would have saved it, built on the stand-ins of stubs/:
// every field is set while the scene is inactive, then Activate wakes it and runs its first frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// NGUI's On Click list: the methods that a button calls.
public class Button : MonoBehaviour
{
	/// <summary>
	/// Invoked in array order on each OnClick; Scene.Click reaches the private OnClick through
	/// SendMessage, which finds non-public methods by name.
	/// </summary>
	public Action[] calls;

	void OnClick()
	{
		foreach (Action call in calls)
			call();
	}
}

/// <summary>
/// Click and Print are the host's input and output. Every object lives in the static
/// Player.objects, so a second Scene shares the engine with the first.
/// </summary>
public class Scene
{
	/// <summary>
	/// Seconds per frame: Time.deltaTime is 0.05 in each frame, so Wait(1) runs about twenty
	/// frames.
	/// </summary>
	public const float FrameTime = 0.05f;

	public GameObject root = new GameObject("Scene");
	public AdMob adMob;
	public BondAudioPlayer audioPlayer;
	public RewardedVideoController controller;
	public BondGame game;
	public UIViewport viewport;
	public OpenUrl store;
	public TimeBasedItem freeReward;

	/// <summary>
	/// Field initializers run before the constructor, so the clips exist when it looks them up. A
	/// WAV missing from Resources/Sounds makes those lookups throw, and two files with one name
	/// make ToDictionary throw.
	/// </summary>
	Dictionary<string, AudioClip> clips = Resources.LoadAll("Sounds").Cast<AudioClip>().ToDictionary(clip => clip.name);
	/// <summary>
	/// A running count that gives every part across the three lists its own itemIndex: Barrel1-3
	/// get 1-3, Grip1-2 get 4-5 and Stock1-4 get 6-9.
	/// </summary>
	int itemCount;

	public Scene()
	{
		// This must come first. With the root off, AddComponent below finds nothing active in the
		// hierarchy and sends no Awake, so scripts wake only in Activate, with every field set.
		root.SetActive(false);
		// The screen size that the cameras' WorldToScreenPoint scales by.
		Screen.width = 1000;
		Screen.height = 500;
		// Made before the result camera so that it becomes Camera.main, which goes to the first
		// camera constructed while none is alive.
		Make("MainCamera", root).AddComponent<Camera>();

		adMob = Make("AdMob", root).AddComponent<AdMob>();
		adMob.videoAdUnitId = "rewarded-video";

		GameObject audio = Make("Audio", root);
		audioPlayer = audio.AddComponent<BondAudioPlayer>();
		audioPlayer.oneShotSoundsSource = audio.AddComponent<AudioSource>();
		audioPlayer.loopSoundSource = audio.AddComponent<AudioSource>();
		audioPlayer.sources = new[] { audioPlayer.oneShotSoundsSource, audioPlayer.loopSoundSource };

		GameObject videoController = Make("RewardedVideoController", root);
		controller = videoController.AddComponent<RewardedVideoController>();
		controller.successSound = clips["success"];
		controller.denySound = clips["deny"];
		controller.lockUI = Make("Lock", videoController, false);
		controller.lockDialogUI = Make("LockDialog", videoController, false);
		MakeButton("Yes", controller.lockDialogUI, controller.LockDialogYes);
		// No closes the dialog first, then plays the deny sound through the controller.
		MakeButton("No", controller.lockDialogUI, controller.CloseLockDialog, () => controller.PlaySound(controller.denySound));
		controller.rewardDialogUI = Make("RewardDialog", videoController, false);
		controller.rewardAmountLabel = Make("RewardAmount", controller.rewardDialogUI).AddComponent<UILabel>();
		MakeButton("RewardYes", controller.rewardDialogUI, controller.RewardDialogYes);
		MakeButton("RewardNo", controller.rewardDialogUI, controller.CloseRewardDialog);

		GameObject gameObject = Make("Game", root);
		game = gameObject.AddComponent<BondGame>();
		game.resultSound = clips["result"];
		game.failedSound = clips["failed"];
		game.selectContainer = Make("Select", gameObject);
		// The trailing numbers are zero-based indices of parts locked on start: Barrel2, Grip2,
		// Stock3 and Stock4. MakeParts parents under game.selectContainer, so these lines must
		// follow its assignment.
		game.gunPartList01 = MakeParts("Barrel", 3, 1);
		game.gunPartList02 = MakeParts("Grip", 2, 1);
		game.gunPartList03 = MakeParts("Stock", 4, 2, 3);
		for (int part = 1; part <= 3; part++)
		{
			GameObject back = Make("Back" + part, game.selectContainer);
			BondSwitcher switcher = back.AddComponent<BondSwitcher>();
			switcher.part = part;
			// Back holds the switcher itself, so its Button is added by hand once SwitchBack can
			// be bound. Next calls SwitchForward on the same switcher, and part picks list 1, 2 or
			// 3.
			back.AddComponent<Button>().calls = new Action[] { switcher.SwitchBack };
			MakeButton("Next" + part, game.selectContainer, switcher.SwitchForward);
		}
		game.start = MakeButton("Start", game.selectContainer, game.GenerateResult);
		game.start.AddComponent<UI2DSprite>();
		// Click checks this collider: while it is disabled, Start cannot be clicked.
		game.start.AddComponent<BoxCollider>();

		game.resultContainer = Make("Result", gameObject);
		game.resultPart01 = Make("ResultBarrel", game.resultContainer).AddComponent<UI2DSprite>();
		game.resultPart02 = Make("ResultGrip", game.resultContainer).AddComponent<UI2DSprite>();
		game.resultPart03 = Make("ResultStock", game.resultContainer).AddComponent<UI2DSprite>();
		GameObject resultCamera = Make("ResultCamera", game.resultContainer);
		resultCamera.AddComponent<Camera>();
		viewport = resultCamera.AddComponent<UIViewport>();
		viewport.topLeft = Make("TopLeft", resultCamera).transform;
		viewport.topLeft.position = new Vector3(-8, 3, 0);
		viewport.bottomRight = Make("BottomRight", resultCamera).transform;
		// Corners in world units. With the main camera at size 5 on a 500-pixel-high screen, they
		// land at pixels (100, 400) and (600, 100).
		viewport.bottomRight.position = new Vector3(2, -3, 0);

		store = Make("Store", root).AddComponent<OpenUrl>();
		store.andoidURL = "market://details?id=com.example.bondgun";

		freeReward = Make("FreeReward", root).AddComponent<TimeBasedItem>();
		freeReward.giftButton = MakeButton("Gift", freeReward.gameObject, freeReward.ShowRewardDialog);
	}

	/// <summary>
	/// Turning the root on sends Awake and OnEnable to every component, parents before children, in
	/// the order they were made. The frame then calls Start on each, followed by Update and
	/// LateUpdate.
	/// </summary>
	public void Activate()
	{
		root.SetActive(true);
		Player.RunFrame(FrameTime);
	}

	public void Wait(float seconds)
	{
		// Frames run until their summed time reaches seconds, so a wait that is not a multiple of
		// FrameTime is rounded up by up to one frame; zero or negative seconds run none.
		for (float time = 0; time < seconds; time += FrameTime)
			Player.RunFrame(FrameTime);
	}

	// A click reaches an active object whose collider, if any, is on, as NGUI's camera sends it.
	public bool Click(string name)
	{
		// Searches the static Player.objects in creation order, so when two active objects share a
		// name, the earlier one gets the click.
		GameObject target = Player.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		// A missing collider does not block the click; only a disabled one does.
		if (target == null || target.GetComponent<BoxCollider>() is BoxCollider box && !box.enabled)
		{
			Console.WriteLine("Nothing to click named " + name);
			return false;
		}
		// Every component on the target that has an OnClick method receives it, not only Button.
		target.SendMessage("OnClick");
		return true;
	}

	// What a player sees and hears: each active object, indented under its parent.
	public void Print(Transform transform = null, string indent = "")
	{
		transform = transform ?? root.transform;
		// This checks activeSelf, not activeInHierarchy: an inactive object hides itself and its
		// whole subtree, which the recursion never enters.
		if (!transform.gameObject.activeSelf)
			return;
		string line = indent + transform.gameObject.name;
		if (transform.GetComponent<UI2DSprite>() is UI2DSprite sprite)
			line += " [" + (sprite.sprite2D ? sprite.sprite2D.name + ", " : "") + (sprite.color == Color.white ? "white" : "grey") + "]";
		if (transform.GetComponent<UILabel>() is UILabel label)
			line += " \"" + label.text + "\"";
		if (transform.GetComponent<BoxCollider>() is BoxCollider box && !box.enabled)
			line += " (collider off)";
		// One entry for each clip the source plays now; the loop mark comes from the source, not
		// the clip.
		foreach (AudioSource source in transform.gameObject.GetComponents<AudioSource>())
			foreach (AudioClip clip in source.playing)
				line += " plays " + clip.name + (source.loop ? " (loop)" : "");
		if (transform.GetComponent<Camera>() is Camera camera)
			line += " rect " + camera.rect + " size " + camera.orthographicSize;
		Console.WriteLine(line);
		foreach (Transform child in transform)
			Print(child, indent + "  ");
	}

	/// <summary>
	/// Parents before setting the activity, so the activity is judged inside the hierarchy; under
	/// the inactive root nothing wakes yet either way.
	/// </summary>
	GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	GameObject MakeButton(string name, GameObject parent, params Action[] calls)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Button>().calls = calls;
		return go;
	}

	// A part list: each part inactive, its sprite named after it, a hidden lock icon that opens the lock dialog.
	GameObject[] MakeParts(string name, int count, params int[] lockedOnStart)
	{
		GameObject[] parts = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Part names count from 1, while lockedOnStart and the array count from 0, so index 1
			// is Barrel2.
			GameObject part = parts[i] = Make(name + (i + 1), game.selectContainer, false);
			// The lower-cased name, such as barrel3, is what the result sprites show.
			part.AddComponent<UI2DSprite>().sprite2D = new Sprite { name = part.name.ToLower() };
			LockItem item = part.AddComponent<LockItem>();
			item.itemIndex = ++itemCount;
			item.lockOnStart = lockedOnStart.Contains(i);
			// Uses the part's own lock icon rather than the controller's shared lockUI.
			item.useGlobalLock = false;
			item.lockUI = MakeButton(part.name + "Lock", part, item.ShowLockDialog);
			// MakeButton leaves the icon active, so it is hidden here until the lock state shows
			// it.
			item.lockUI.SetActive(false);
		}
		return parts;
	}
}
