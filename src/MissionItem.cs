/*
 * One row of the mission list. It shows a mission's description, target icon, quantity text and
 * star sprite, all read from the SMMission given to Init or InitNow. UpdateProgression refreshes
 * only quantity and star. UpdateCurrentState does the same in a coroutine and also counts
 * completions, logging a level-complete event the first time a mission is found complete.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MissionItem : MonoBehaviour
{
    [SerializeField] private Image imgStar;
    [SerializeField] private Image targetIcon;
    [SerializeField] private TextMeshProUGUI textContent;
    [SerializeField] private TextMeshProUGUI textQuantity;
    private SMMission missionInfo;

    public void Init(SMMission mission, bool progress = true)
    {
        missionInfo = mission;
        textContent.text = missionInfo.GetDescription();
        targetIcon.sprite = missionInfo.GetTargetIcon();
        targetIcon.SetNativeSize();
        UpdateProgression(progress);
    }

    public void UpdateProgression(bool progress = true)
    {
        textQuantity.text = missionInfo.GetQuantity(progress);
        imgStar.sprite = missionInfo.GetStar();
        imgStar.SetNativeSize();
    }

    /// <summary>
    /// Reads live progress: the target's count among the player's collected drops, or the kill
    /// count for the target; every other type yields 0.
    /// </summary>
    private int GetAdditionGameStats()
    {
        switch (missionInfo.Type)
        {
            case SMMissionType.Collection:
                var item = PlayerController.Instance.collectedDropItems.Find(m => m.Id.Equals(missionInfo.TargetId));
                // A target not yet collected gives 0.
                return item?.Count ?? 0;
            case SMMissionType.Kill:
                return GameStats.instance.GetKillNumber(missionInfo.TargetId);
            case SMMissionType.Discovery:
                return 0;
            case SMMissionType.Coin:
                return 0;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Sets only quantity and star, with progress always on, and leaves description and icon as
    /// they were.
    /// </summary>
    public void InitNow(SMMission mission)
    {
        missionInfo = mission;
        textQuantity.text = missionInfo.GetQuantity(true);
        imgStar.sprite = missionInfo.GetStar();
        imgStar.SetNativeSize();
    }

    public void UpdateCurrentState()
    {
        StartCoroutine(UpdateState());
    }

    private IEnumerator UpdateState()
    {
        // Rows never initialised skip the refresh.
        if (missionInfo == null)
        {
            yield break;
        }

        textQuantity.text = missionInfo.GetQuantity(true);
        imgStar.sprite = missionInfo.GetStar();
        imgStar.SetNativeSize();

        // CompletedCount grows on every check that finds the mission complete, so the event is
        // logged only on the first.
        if (missionInfo.IsCompleted(0))
        {
            //Log Level Complete
            if (missionInfo.CompletedCount == 0)
            {
                Sydelio.Common.Events.LevelComplete($"mission_{missionInfo.Id}", "mission");
            }

            missionInfo.CompletedCount++;
        }
    }
}
