using UnityEngine;


/// <summary>
/// Lock Item addon feature for locking item in the game
/// </summary>

public class LockItem : MonoBehaviour {

    public bool lockOnStart = false;
    public bool available = false;
    public int itemIndex;

    public GameObject lockUI;
    public bool useGlobalLock = true;

    private RewardedVideoController vc;

    private void OnEnable()
    {
        // If the controller is not up yet, init waits for its load event, raised from the
        // controller's Start, or from its Awake when it switches itself off.
        if (RewardedVideoController.Instance == null)
        {
            Debug.LogWarning("RewardedVideoController not found!");
            RewardedVideoController.OnRewardedVideoControllerLoad += InitLockItem;
        }
        else
            InitLockItem();
    }

    private void OnDisable()
    {
        RewardedVideoController.OnRewardedVideoControllerLoad -= InitLockItem;
        if (vc != null)
            vc.CloseLockUI();
        AdMob.OnRewardedVideoShown -= Unlock;
    }

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void InitLockItem()
    {
        vc = RewardedVideoController.Instance;
        if (useGlobalLock)
            vc.SetLockItem(this);

        // State persists under "lockitem_" plus itemIndex; only 1 counts as unlocked, so items
        // sharing an index share state.
        available = PlayerPrefs.GetInt("lockitem_" + itemIndex, 0) == 1;
        if (lockOnStart)
        {
            if (!available)
                Lock();
        }
        else
        {
            // Items not locked on start are unlocked and saved as unlocked.
            Unlock();
        }
    }

    void UpdateLockUI(bool flag)
    {
        if (useGlobalLock)
        {
            if (vc != null)
                vc.UpdateLockUI(flag);
        }
        else
        {
            if (lockUI != null)
                lockUI.SetActive(!flag);
            else
                Debug.LogWarning("Item's local LockUI not found!");
        }            
    }

    public void ShowLockDialog()
    {
        if (vc != null)
        {
            vc.SetLockItem(this);
            vc.ShowLockDialog();
        }
    }

    public void Unlock()
    {
        available = true;
        PlayerPrefs.SetInt("lockitem_" + itemIndex, 1);
        UpdateLockUI(available);
        // Detaches from the video event so later videos no longer call this item.
        AdMob.OnRewardedVideoShown -= Unlock;
    }

    public void Lock()
    {
        available = false;
        PlayerPrefs.SetInt("lockitem_" + itemIndex, 0);
        UpdateLockUI(available);
    }
}
