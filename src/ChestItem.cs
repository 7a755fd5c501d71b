using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop cell for one chest. A chest with a cost is bought with gems (IsGemCost) or coins; a chest
/// costing nothing is the free chest, which can be opened again FreeChestWaitSeconds after its last
/// free opening. Either way the chest opens in OpenChestPopup, which grants its materials.
/// </summary>
public class ChestItem : MonoBehaviour
{
    /// <summary>
    /// The wait between two free chests. The chest data holds no wait, so it is fixed here.
    /// </summary>
    private const int FreeChestWaitSeconds = 4 * 60 * 60;

    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtDescription;
    [SerializeField] private Image imgChest;
    [SerializeField] private ButtonBase btnOpen;

    public SMChest chestInfo;

    private bool IsFree
    {
        get { return chestInfo.Cost <= 0; }
    }

    private void Start()
    {
        btnOpen.onClick.AddListener(OnButtonOpenClicked);
    }

    public void Init(SMChest info)
    {
        chestInfo = info;
        gameObject.name = info.Name.Replace(" ", string.Empty);
        txtName.text = info.Name;
        txtDescription.text = info.Description;
        imgChest.sprite = Global.Instance.SpriteCache.GetShopUISprite(info.ImageName);

        // A reused cell may have been the free chest before, so its countdown is stopped first.
        CancelInvoke(nameof(UpdateButtonStatus));
        UpdateButtonStatus();
        if (IsFree)
        {
            InvokeRepeating(nameof(UpdateButtonStatus), 1f, 1f);
        }
    }

    /// <summary>
    /// A bought chest shows its price. The free chest shows FREE when it can be opened, otherwise
    /// the time left, with the button off.
    /// </summary>
    public void UpdateButtonStatus()
    {
        if (chestInfo == null)
        {
            return;
        }

        if (!IsFree)
        {
            var icon = chestInfo.IsGemCost ? "gem" : "coin";
            btnOpen.SetTitle($"<sprite=\"text_icon\" name=\"{icon}\"/> {chestInfo.Cost}", ButtonBase.TitleType.TMP);
            btnOpen.SetState(true);
            return;
        }

        var secondsLeft = FreeChestSecondsLeft();
        btnOpen.SetState(secondsLeft <= 0);
        btnOpen.SetTitle(secondsLeft <= 0 ? "FREE" : Utilities.ConvertToTimeFormat3(secondsLeft), ButtonBase.TitleType.TMP);
    }

    public void Shake()
    {
        var chest = imgChest.transform;
        chest.DOKill(true);
        chest.localEulerAngles = Vector3.zero;
        chest.DORotate(new Vector3(0, 0, 10), 0.08f).SetLoops(4, LoopType.Yoyo)
            .OnComplete(() => chest.localEulerAngles = Vector3.zero);
    }

    /// <summary>
    /// PrefData.FreeChestTime holds the unix time of the last free opening. A clock set back
    /// never makes the wait longer than FreeChestWaitSeconds.
    /// </summary>
    private static int FreeChestSecondsLeft()
    {
        if (!PrefData.HasFreeChestTimer)
        {
            return 0;
        }

        var elapsed = Utilities.GetCurrentUnixTime() - PrefData.FreeChestTime;
        return Mathf.Clamp(FreeChestWaitSeconds - elapsed, 0, FreeChestWaitSeconds);
    }

    /// <summary>
    /// The price is checked before anything is taken: a short balance only shows the notice.
    /// </summary>
    private void OnButtonOpenClicked()
    {
        if (IsFree)
        {
            if (FreeChestSecondsLeft() > 0)
            {
                NotificationText.Instance.Show("The free chest is not ready yet!", NotificationText.NoticeType.Error);
                return;
            }

            PrefData.FreeChestTime = Utilities.GetCurrentUnixTime();
            UpdateButtonStatus();
        }
        else if (chestInfo.IsGemCost)
        {
            if (PrefData.CurrentGem < chestInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH GEMS!", NotificationText.NoticeType.Error);
                return;
            }

            PrefData.UpdateGem(-chestInfo.Cost, true);
        }
        else
        {
            if (PrefData.CurrentCoin < chestInfo.Cost)
            {
                NotificationText.Instance.Show("YOU HAVEN'T GOT ENOUGH COINS!", NotificationText.NoticeType.Error);
                return;
            }

            PrefData.UpdateCoin(-chestInfo.Cost, true);
        }

        Popup.Instance.ShowPopup<OpenChestPopup>(Global.Instance.PrefabCache.OpenChestPopup, chestInfo);
    }
}
