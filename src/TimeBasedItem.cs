using UnityEngine;

/// <summary>
/// Time based reward: a video reward whose gift button comes back after a wait
/// </summary>

public class TimeBasedItem : MonoBehaviour {

    // seconds to wait before the reward can be taken again
    public float waitTime = 60;
    public GameObject giftButton;

    private float timeLeft;

    void Update () {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
                giftButton.SetActive(true);
        }
    }

    private void OnDisable()
    {
        AdMob.OnRewardedVideoShown -= OnVideoShown;
    }

    public void ShowRewardDialog()
    {
        RewardedVideoController.Instance.SetTimeBasedItem(this);
        RewardedVideoController.Instance.ShowRewardDialog();
    }

    public void OnVideoShown()
    {
        AdMob.OnRewardedVideoShown -= OnVideoShown;
        RewardedVideoController.Instance.VideoReward();
        timeLeft = waitTime;
        giftButton.SetActive(false);
    }
}
