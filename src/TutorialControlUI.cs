/*
 * Runs the first-play tutorial by raising one UI element at a time above a full-screen mask and
 * pointing an animated arrow at it. Each target carries its own Canvas; turning on overrideSorting
 * lifts it over the mask, and AddButtonTutorial sets that Canvas to sorting order 15 on the UI
 * layer with a raycaster so it can be clicked. UpdateStep with DirectMailBox starts the chain;
 * after that each OnButtonStepClicked event carries the clicked Canvas, and a coroutine lowers the
 * previous target and picks the next one from it. The gift mail and the m1-1 material button are
 * made targets during the run. Clicking the play button ends the tutorial, marks it played and
 * saves to the cloud.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialControlUI : Singleton<TutorialControlUI>
{
    /// <summary>
    /// black is filled from the mask's color in Start; white is white with a very small alpha and
    /// serves as the light mask color for most steps.
    /// </summary>
    private Color black, white = new Color(1, 1, 1, 0.003921569f);
    public TutorialStep CurrentStep { get; private set; }

    [SerializeField] private Image blackMask;
    [SerializeField] private RectTransform arrowDirect;

    #region Mail box
    [Header("MailBox")]
    [SerializeField] private Canvas mailBoxIcon;
    /// <summary>
    /// Set at runtime by SpawnGiveMaterialMailBox on the spawned gift mail.
    /// </summary>
    private Canvas mailItem;
    [SerializeField] private Canvas claimGiftIcon;
    [SerializeField] private Canvas closeMailBox;
    #endregion

    #region Materialextract
    [Header("MaterialExtract")]
    [SerializeField] private Canvas bagIcon;
    [SerializeField] private Canvas extractDetail;
    [SerializeField] private Canvas btnWeaponSpells;
    [SerializeField] private Canvas extractField;
    [SerializeField] private Canvas closeRefund;
    [SerializeField] private Canvas closeMaterialBag;
    /// <summary>
    /// Set at runtime on the m1-1 material button once the bag is opened.
    /// </summary>
    private Canvas material11;
    #endregion

    #region SelectWeapon
    [Header("SelectWeapon")]
    [SerializeField] private Canvas weaponBagIcon;
    [SerializeField] private Canvas craftWeapon;
    [SerializeField] private Canvas closeWeaponBag;
    #endregion

    #region SelectLevel
    [Header("SelectLevel")]
    [SerializeField] private Canvas btnLevel11;
    [SerializeField] private Canvas btnplay;
    #endregion

    /// <summary>
    /// Character marker Canvas whose sorting order is moved relative to the level button during the
    /// level steps.
    /// </summary>
    [SerializeField] private Canvas characterPosition;

    /// <summary>
    /// Used only by HideAllSteps to lower every serialized target at once.
    /// </summary>
    private List<Canvas> steps;

    /// <summary>
    /// Editor context action that prepares each serialized target; the runtime targets are prepared
    /// when they are created.
    /// </summary>
    [ContextMenu("Add button tutorial")]
    private void AddButtonTutorialInStepButton()
    {
        AddButtonTutorial(mailBoxIcon.gameObject);
        AddButtonTutorial(claimGiftIcon.gameObject);
        AddButtonTutorial(closeMailBox.gameObject);
        AddButtonTutorial(bagIcon.gameObject);
        AddButtonTutorial(extractDetail.gameObject);
        AddButtonTutorial(btnWeaponSpells.gameObject);
        AddButtonTutorial(extractField.gameObject);
        AddButtonTutorial(closeRefund.gameObject);
        AddButtonTutorial(closeMaterialBag.gameObject);
        AddButtonTutorial(weaponBagIcon.gameObject);
        AddButtonTutorial(craftWeapon.gameObject);
        AddButtonTutorial(closeWeaponBag.gameObject);
        AddButtonTutorial(btnLevel11.gameObject);
        AddButtonTutorial(btnplay.gameObject);
    }

    /// <summary>
    /// Adds each missing component only once, so it can run again on the same object; order 15 is
    /// what the level steps place the character marker against.
    /// </summary>
    private void AddButtonTutorial(GameObject b)
    {
        if (b.GetComponent<ButtonTutorial>() == null)
        {
            b.AddComponent<ButtonTutorial>();
        }

        if (b.GetComponent<Canvas>() == null)
        {
            b.AddComponent<Canvas>();
        }

        // A nested Canvas needs its own GraphicRaycaster for its elements to receive clicks.
        if (b.GetComponent<GraphicRaycaster>() == null)
        {
            b.AddComponent<GraphicRaycaster>();
        }

        var c = b.GetComponent<Canvas>();
        c.overrideSorting = true;
        c.sortingLayerName = "UI";
        c.sortingOrder = 15;
    }

    #region Public
    private void Start()
    {
        // Removed again in OnDestroy.
        Sydelio.Common.EventDispatcher.AddListener(Sydelio.Common.EventKey.OnButtonStepClicked, OnButtonStepBeClicked);
        black = blackMask.color;
        // The arrow's first child is what bounces; arrowDirect itself is moved and rotated per
        // target.
        arrowAnim = arrowDirect.GetChild(0).GetComponent<RectTransform>();
        DoArrowAnim(true);

        steps = new List<Canvas>();
        steps.Add(mailBoxIcon);
        steps.Add(claimGiftIcon);
        steps.Add(mailBoxIcon);
        steps.Add(closeMailBox);
        steps.Add(bagIcon);
        steps.Add(extractDetail);
        steps.Add(btnWeaponSpells);
        steps.Add(extractField);
        steps.Add(closeRefund);
        steps.Add(closeMaterialBag);
        steps.Add(weaponBagIcon);
        steps.Add(craftWeapon);
        steps.Add(closeWeaponBag);
        steps.Add(btnLevel11);
        steps.Add(btnplay);
        // Starts with no target raised above the mask.
        HideAllSteps();
    }

    /// <summary>
    /// Loops forever: moves the child to x -20 over 0.5 seconds, then to -60, each completion
    /// starting the opposite move, so one bounce cycle takes one second. The child sits inside the
    /// rotated arrowDirect, so the bounce follows the arrow's direction.
    /// </summary>
    private void DoArrowAnim(bool isUp)
    {
        arrowAnim.DOAnchorPosX(isUp ? -20 : -60, 0.5f).SetEase(isUp ? Ease.OutCubic : Ease.InCubic).OnComplete(() =>
        {
            DoArrowAnim(!isUp);
        });
    }

    private void HideAllSteps()
    {
        foreach (var s in steps)
        {
            s.overrideSorting = false;
        }
    }

    private void OnDestroy()
    {
        Sydelio.Common.EventDispatcher.RemoveListener(Sydelio.Common.EventKey.OnButtonStepClicked, OnButtonStepBeClicked);
    }

    /// <summary>
    /// Only DirectMailBox triggers work here; other steps just record CurrentStep and make sure the
    /// arrow is visible.
    /// </summary>
    public void UpdateStep(TutorialStep currentStep)
    {
        CurrentStep = currentStep;

        if (!arrowDirect.gameObject.activeInHierarchy)
        {
            arrowDirect.gameObject.SetActive(true);
        }

        switch (CurrentStep)
        {
            case TutorialStep.DirectMailBox:
                DirectMailBox();
                break;
            default:
                break;
        }
    }
    #endregion

    #region Tutorial steps

    /// <summary>
    /// Sets and shows the mask, raises or lowers the icon and remembers it as the last shown
    /// target. dirArrow 0 leaves the arrow where it is, which is how the previous target is lowered
    /// without moving the arrow.
    /// </summary>
    private void ShowMaskAttachIconTarget(Canvas icon, Color maskColor, int dirArrow, bool activeIcon = true)
    {
        blackMask.color = maskColor;
        blackMask.gameObject.SetActive(true);
        icon.overrideSorting = activeIcon;
        // The level button has nested canvases that must move with it, or its parts would stay
        // under the mask.
        if (icon == btnLevel11)
        {
            var childs = icon.GetComponentsInChildren<Canvas>();
            foreach (var c in childs)
            {
                c.overrideSorting = activeIcon;
            }
        }
        preIconShow = icon;
        if (dirArrow != 0)
        {
            SetArrowDirect(dirArrow, icon.rectTransform());
        }
    }

    private Canvas preIconShow;
    private RectTransform arrowAnim;

    private void OnButtonStepBeClicked(object obj)
    {
        // Runs as a coroutine so some steps can wait before showing the next target.
        StartCoroutine(OnButtonStepBeClickedDelay(obj));
    }

    private IEnumerator OnButtonStepBeClickedDelay(object obj)
    {
        HideAllSteps();
        // The event payload must be a Canvas; any other type throws here.
        Canvas objectBeClicked = (Canvas)obj;
        objectBeClicked.overrideSorting = false;

        // Lowers the previous target with the light mask before the next one is raised.
        if (preIconShow)
        {
            ShowMaskAttachIconTarget(preIconShow, white, 0, false);
        }

        // Each branch maps the clicked target to the next one; a click on anything not listed only
        // lowers targets.
        if (objectBeClicked == mailBoxIcon)
        {
            SpawnGiveMaterialMailBox();
            ShowMaskAttachIconTarget(mailItem, white, 4);
        }
        else if (objectBeClicked == mailItem)
        {
            ShowMaskAttachIconTarget(claimGiftIcon, white, 2);
        }
        else if (objectBeClicked == claimGiftIcon)
        {
            ShowMaskAttachIconTarget(closeMailBox, white, 4);
        }
        else if (objectBeClicked == closeMailBox)
        {
            // Moving from mail to bag records the DirectBag step and switches to the dark mask.
            UpdateStep(TutorialStep.DirectBag);
            ShowMaskAttachIconTarget(bagIcon, black, 3);
        }
        else if (objectBeClicked == bagIcon)
        {
            extractDetail.overrideSorting = true;
            blackMask.color = Color.white;
            var box = Menu.Instance.MaterialBagPanel.showUpPanel;
            var b =  box.GetMaterialButtonTutorial("m1-1");
            // Without the material button the coroutine stops with the mask still shown and no new
            // target.
            if (b == null)
            {
                Debug.LogError("Null material button");
                yield break;
            }
            // The runtime button gets a Canvas first and then the rest of the tutorial setup.
            material11 = b.AddComponent<Canvas>();
            AddButtonTutorial(material11.gameObject);

            ShowMaskAttachIconTarget(material11, white, 4);
        }
        else if (objectBeClicked == material11)
        {
            // Fills the material detail panel with tutorial values before the extract detail is
            // highlighted.
            Menu.Instance.MaterialBagPanel.showUpPanel.detailMaterialPanel.SetValueInTutorial();
            ShowMaskAttachIconTarget(extractDetail, white, 1);
        }
        else if (objectBeClicked == extractDetail)
        {
            ShowMaskAttachIconTarget(btnWeaponSpells, white, 2);
        }
        else if (objectBeClicked == btnWeaponSpells)
            ShowMaskAttachIconTarget(extractField, white, 3);
        else if (objectBeClicked == extractField)
            ShowMaskAttachIconTarget(closeRefund, white, 1);
        else if (objectBeClicked == closeRefund)
        {
            // Waits two seconds before pointing at the bag's close button.
            yield return Yielder.Get(2);
            ShowMaskAttachIconTarget(closeMaterialBag, white, 4);
        }
        else if (objectBeClicked == closeMaterialBag)
        {
            UpdateStep(TutorialStep.CraftBommerang);
            ShowMaskAttachIconTarget(weaponBagIcon, black, 3);
        }
        else if (objectBeClicked == weaponBagIcon)
        {
            // Hides the bouncing arrow for half a second before pointing at the craft button.
            arrowAnim.gameObject.SetActive(false);
            yield return Yielder.Get(0.5f);
            arrowAnim.gameObject.SetActive(true);
            ShowMaskAttachIconTarget(craftWeapon, white, 3);
        }
        else if (objectBeClicked == craftWeapon)
        {
            // Waits the craft duration of weapon 6 plus half a second; a 3 second craft gives a
            // 3.5 second wait.
            yield return Yielder.Get(DataManager.instance.UserWeaponData.GetWeapon(6).CraftDuration + 0.5f); //Return time craft weapon
            ShowMaskAttachIconTarget(closeWeaponBag, white, 4);
        }
        else if (objectBeClicked == closeWeaponBag)
        {
            ShowMaskAttachIconTarget(btnLevel11, black, 3);
            // Order 16 keeps the character marker drawn over the raised level button at 15.
            characterPosition.sortingOrder = 16;
            btnLevel11.sortingOrder = 15;
        }
        else if (objectBeClicked == btnLevel11)
        {
            ShowMaskAttachIconTarget(btnplay, white, 4);
            // Both drop to lower orders, still keeping the marker one above the button.
            characterPosition.sortingOrder = 12;
            btnLevel11.sortingOrder = 11;
        }
        else if (objectBeClicked == btnplay)
        {
            blackMask.gameObject.SetActive(false);
            arrowDirect.gameObject.SetActive(false);
            // Turns the level button's child canvases back to override, since the earlier lowering
            // switched them off.
            var childs = btnLevel11.GetComponentsInChildren<Canvas>();
            foreach (var c in childs)
            {
                c.overrideSorting = true;
            }
            // Marks the tutorial finished and saves that to the cloud.
            PrefData.PlayedTutorial = true;
            Sydelio.CloudData.CloudManager.Instance.SaveDataToCloud();
        }
        yield return null;
    }

    /// <summary>
    /// Reparents the arrow to the target, centres it, then rotates it and pushes it out by half the
    /// target size plus 50: 1 left, 2 right, 3 above, 4 below. For dir 4 on a 200 by 100 target it
    /// is rotated -90 degrees and placed 100 units below the centre. Any other value leaves it
    /// centred with its previous rotation.
    /// </summary>
    private void SetArrowDirect(int dir, RectTransform rect)
    {
        var rectSize = rect.rect.size;
        arrowDirect.SetParent(rect);
        arrowDirect.anchoredPosition = Vector2.zero;
        switch (dir)
        {
            case 1:
                arrowDirect.eulerAngles = new Vector3(0, 0, 180);
                arrowDirect.anchoredPosition += Vector2.left * (rectSize.x / 2 + 50);
                break;
            case 2:
                arrowDirect.eulerAngles = new Vector3(0, 0, 0);
                arrowDirect.anchoredPosition += Vector2.right * (rectSize.x / 2 + 50);
                break;
            case 3:
                arrowDirect.eulerAngles = new Vector3(0, 0, 90);
                arrowDirect.anchoredPosition += Vector2.up * (rectSize.y / 2 + 50);
                break;
            case 4:
                arrowDirect.eulerAngles = new Vector3(0, 0, -90);
                arrowDirect.anchoredPosition += Vector2.down * (rectSize.y / 2 + 50);
                break;
        }
    }

    /// <summary>
    /// First step: shows the mask in its current color and raises the mail box; preIconShow stays
    /// unset, so the first click relies on HideAllSteps to lower it.
    /// </summary>
    public void DirectMailBox()
    {
        blackMask.gameObject.SetActive(true);
        mailBoxIcon.overrideSorting = true;
        SetArrowDirect(4, mailBoxIcon.rectTransform());
    }

    /// <summary>
    /// Builds a gift message of four materials and 3000 coins, spawns it into the mail list and
    /// prepares the first spawned item as a clickable tutorial target.
    /// </summary>
    private void SpawnGiveMaterialMailBox()
    {
        MessageInfo mInfo = new MessageInfo();
        // Stamped with the local time as a string.
        mInfo.Time = DateTime.Now.ToString();
        mInfo.Title = "Newbie Gift";
        mInfo.Description = "Welcome to the hunting season. Here is a gift for you. Claim and Open!";
        mInfo.Type = MailType.Gift;
        mInfo.Data.Materials = new MaterialSimpleInfo[]
        {
            new MaterialSimpleInfo("m3-1", 11),
            new MaterialSimpleInfo("m1-1", 10),
            new MaterialSimpleInfo("m3-2", 5),
            new MaterialSimpleInfo("m5-1", 11)
        };
        mInfo.Data.Currencies = new GiftCurrencyInfo[]
        {
            new GiftCurrencyInfo(SMCurreny.Coin, 3000)
        };
        var mailItems = Menu.Instance.MailBoxPanel.mailContent.SpawnListMailItem(new List<MessageInfo>() { mInfo });
        mailItem = mailItems[0].gameObject.AddComponent<Canvas>();
        AddButtonTutorial(mailItem.gameObject);
    }

    #endregion
}
