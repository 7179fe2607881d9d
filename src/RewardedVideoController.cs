using UnityEngine;

/// <summary>
/// This little controller handles reward dialogs and reward payments
/// For more info read the manual
/// </summary>

public class RewardedVideoController : MonoBehaviour {

    public delegate void RVLoadedEvent();
    public static event RVLoadedEvent OnRewardedVideoControllerLoad;

    // static instance
    public static RewardedVideoController Instance;

    public bool clearPrefsOnStart = false;

    // current reward dialog owner
    public LockItem currentLockItem;
    public TimeBasedItem currentTimeBasedItem;

    public GameObject lockUI;
    // lock and reward dialog UI
    public GameObject lockDialogUI;
    public GameObject rewardDialogUI;
    // reward amount label
    public UILabel rewardAmountLabel;

    // reward amount for showing video
    public int videoRewardAmount = 300;

    public AudioClip successSound;
    public AudioClip denySound;
    public AudioSource aSource;
    
    public void VideoReward()
    {
        Debug.LogError("Uncomments strings under this Log!");
    }

    void Awake () {
        // Set in Awake so items enabled in the same scene load can find it in OnEnable.
        Instance = this;
        if (clearPrefsOnStart)
            PlayerPrefs.DeleteAll();
        rewardAmountLabel.text = "+" + videoRewardAmount;
        CheckForVideoAds();
        InitAudioSource();	
	}

    void Start()
    {
        // Start runs after the scene's Awake and OnEnable calls, so every item still waiting gets
        // initialised here.
        if (OnRewardedVideoControllerLoad != null)
            OnRewardedVideoControllerLoad();
    }
	
	// Update is called once per frame
	void Update () {
	
	}    

    void CheckForVideoAds()
    {
        if (AdMob.Instance != null)
        {
            if (AdMob.Instance.useRewardBasedVideo == false)
            {
                // An inactive controller never runs Start, so items waiting on the load event are
                // initialised here.
                if (OnRewardedVideoControllerLoad != null)
                    OnRewardedVideoControllerLoad();
                this.gameObject.SetActive(false);
            }
        }
    }

    void InitAudioSource()
    {
        aSource = this.gameObject.AddComponent<AudioSource>();
        // Zero spatial blend plays sounds as 2D, independent of position.
        aSource.spatialBlend = 0;
    }
    
    public void UpdateLockUI(bool flag)
    {
        lockUI.SetActive(!flag);
    }

    public void CloseLockUI()
    {
        lockUI.SetActive(false);
    }

    public void SetLockItem(LockItem item)
    {
        // Only the current item stays subscribed, so a video unlocks just the item it was shown for.
        if (currentLockItem != null)
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
        currentLockItem = item;

        // subscribe item on video play
        AdMob.OnRewardedVideoShown += currentLockItem.Unlock;
    }

    public void SetTimeBasedItem(TimeBasedItem item)
    {
        if (currentTimeBasedItem != null)
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
        currentTimeBasedItem = item;
        AdMob.OnRewardedVideoShown += currentTimeBasedItem.OnVideoShown;
    }

    public void ShowLockDialog()
    {
        lockDialogUI.SetActive(true);
    }

    public void CloseLockDialog()
    {
        lockDialogUI.SetActive(false);
    }

    public void LockDialogYes()
    {
        // Dropping the time-based item's handler leaves the shown video paying only the lock item.
        if (currentTimeBasedItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentTimeBasedItem.OnVideoShown;
            currentTimeBasedItem = null;
        }

        CloseLockDialog();
        ShowVideoBanner();
        PlaySound(successSound);
    }

    public void ShowRewardDialog()
    {
        rewardDialogUI.SetActive(true);
    }

    public void CloseRewardDialog()
    {
        rewardDialogUI.SetActive(false);
    }

    public void RewardDialogYes()
    {
        // The reward path drops the lock item so the video does not unlock it.
        if (currentLockItem != null)
        {
            AdMob.OnRewardedVideoShown -= currentLockItem.Unlock;
            currentLockItem = null;
        }

        CloseRewardDialog();
        ShowVideoBanner();
    }

    public void ShowVideoBanner()
    {
        if (AdMob.Instance)
            AdMob.Instance.ShowVideoBanner();
        else
            Debug.Log("Video Show");
    }


    public void PlaySound(AudioClip clip)
    {
        aSource.PlayOneShot(clip);
    }
}
