/*
 * Runs the mailbox screen: the persisted mail cache, the spawned list rows, the selection frame
 * and the claim, sort and delete buttons. The cache is a ServerMessageData saved as JSON in
 * PrefData.MailBox. Start loads it, merges unread server mail from PrefData.UnreadMail, then
 * spawns one MailBoxItem per cached message. The rows hold the same MessageInfo objects as the
 * cache, so claiming a row and then calling SaveMailBoxCached persists the claimed flag. Deleting
 * a row removes it from both the cache and the row list and keeps the row indexes contiguous.
 */
using Sydelio.Common;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MailContentPanel : MonoBehaviour
{
    [Header("Button Prefabs")]
    [SerializeField]
    private ButtonBase mailBoxItem;

    [Header("Single Button")]
    [SerializeField]
    private ButtonBase btnClaimAll;

    [SerializeField]
    private ButtonBase btnSort;

    [SerializeField]
    private ButtonBase btnDeleteAll;

    [SerializeField]
    private ButtonBase btnDeleteSelected;

    [SerializeField]
    private ButtonBase btnClaimGift;

    [Header("Message Icon")]
    [SerializeField]
    private Sprite notiIconSprite;

    [SerializeField]
    private Sprite giftLock, giftUnlock;

    [Header("Content")]
    [SerializeField]
    private RectTransform selectCard, mailBoxContainter;

    [SerializeField]
    private TextMeshProUGUI txtMailBoxTitle, txtMailContent;

    [SerializeField]
    private Image giftIcon;

    [SerializeField]
    private List<MailBoxItem> listMailBoxItem; //contain all MailBox item.

    /// <summary>
    /// In-memory copy of the persisted mailbox; every add or remove helper saves it back right
    /// after changing it.
    /// </summary>
    private ServerMessageData listMailCache;

    /// <summary>
    /// 1 means the rows show spawn order and the next sort click sorts by date; 2 means the
    /// opposite.
    /// </summary>
    [SerializeField]
    [Range(1, 2)]
    private int sortType = 1;

    [SerializeField]
    private ButtonBase currentSelected; //The MailBoxItem has been selected.

    /// <summary>
    /// The order matters: the cache must be loaded before UpdateServerMail compares against it, and
    /// the merge must run before spawning so new mail gets rows.
    /// </summary>
    private void Start()
    {
        AssignEventButton();
        LoadMailBoxCached();
        UpdateServerMail();
        SpawnListMailItem(listMailCache.Data);
        HomeScene.Instance.UpdateMailboxNoti();
        // Later new-message events only merge into the cache; they do not spawn rows on their own.
        EventDispatcher.AddListener(Sydelio.Common.EventKey.OnGotNewMessage, UpdateServerMail);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(Sydelio.Common.EventKey.OnGotNewMessage, UpdateServerMail);
    }

    /// <summary>
    /// Merges the unread messages stored as JSON in PrefData.UnreadMail into the cache, then clears
    /// that pref so the same batch is not merged twice.
    /// </summary>
    public void UpdateServerMail()
    {
        if (string.IsNullOrEmpty(PrefData.UnreadMail))
            return;
        var unreadMails = JsonUtility.FromJson<ServerMessageData>(PrefData.UnreadMail);
        if (unreadMails == null || unreadMails.Data == null || unreadMails.Data.Count <= 0)
            return;
        //Check all received messages
        for (var i = unreadMails.Data.Count-1; i >= 0; i--)
        {
            var uMsg = unreadMails.Data[i];
            // Walks from the end so RemoveAt does not shift entries not yet visited. An unread
            // message whose ID is already in the cache is dropped as a duplicate.
            var msg = listMailCache.Data.Find(item => item.ID.Equals(uMsg.ID));
            if (msg != null)
                unreadMails.Data.RemoveAt(i);
        }
        // When every unread message was a duplicate, nothing is added; the pref is still cleared
        // and the notification refreshed.
        if (unreadMails.Data.Count <= 0)
        {
            PrefData.UnreadMail = string.Empty;
            HomeScene.Instance.UpdateMailboxNoti();
            return;
        }
        AddListMailBox(unreadMails.Data);
        PrefData.UnreadMail = string.Empty;
    }

    /// <summary>
    /// Toggles the whole detail area and every action button together, and clears any shown mail
    /// body.
    /// </summary>
    private void ShowContent(bool hasEmail)
    {
        giftIcon.gameObject.SetActive(hasEmail);
        selectCard.gameObject.SetActive(hasEmail);
        btnClaimGift.SetState(hasEmail);
        btnClaimAll.SetState(hasEmail);
        btnSort.SetState(hasEmail);
        btnDeleteAll.SetState(hasEmail);
        btnDeleteSelected.SetState(hasEmail);
        txtMailBoxTitle.text = hasEmail ? "YOU'VE GOT EMAIL!" : "NO EMAIL TODAY!";
        txtMailContent.text = string.Empty;
    }

    /// <summary>
    /// Builds one row per message under the container and returns the new list. For a null or empty
    /// list it shows the empty state and returns null.
    /// </summary>
    public List<MailBoxItem> SpawnListMailItem(List<MessageInfo> listMailInfo)
    {
        if (listMailInfo == null || listMailInfo.Count == 0)
        {
            ShowContent(false);
            return null;
        }
        ShowContent(true);
        // The row list is replaced, not appended to.
        listMailBoxItem = new List<MailBoxItem>();
        for (int i = 0; i < listMailInfo.Count; i++)
        {
            var mailBox = listMailInfo[i];
            var itemButton = Instantiate(mailBoxItem, mailBoxContainter);
            // Rows are named from 1, so the third message's row is named "3".
            itemButton.transform.name = (i + 1).ToString();
            var boxItem = itemButton.GetComponent<MailBoxItem>();
            // The spawn index is what the unsorted view and deletion later rely on.
            boxItem.indexBeforeSort = i;
            boxItem.UpdateMail(mailBox, mailBox.Type == MailType.Gift? giftLock : notiIconSprite);
            // Each listener captures its own boxItem, so a click always selects the row it was
            // added to.
            itemButton.onClick.AddListener(() => { OnSelectCard(boxItem); });
            listMailBoxItem.Add(boxItem);
        }
        // Invoking the first row's click runs OnSelectCard for it, so the detail view opens on the
        // first message.
        currentSelected = listMailBoxItem[0].GetComponent<ButtonBase>();
        currentSelected.onClick.Invoke();
        return listMailBoxItem;
    }

    /// <summary>
    /// Moves the highlight frame onto the chosen row, sets up the claim button and shows the
    /// message body.
    /// </summary>
    private void OnSelectCard(MailBoxItem newMailBoxItem)
    {
        currentSelected = newMailBoxItem.GetComponent<ButtonBase>();
        if (!selectCard.gameObject.activeInHierarchy)
        {
            selectCard.gameObject.SetActive(true);
        }
        // The frame is reparented under the row so it moves with the row when rows are reordered.
        selectCard.transform.SetParent(currentSelected.transform);
        selectCard.transform.localPosition = Vector2.zero;
        selectCard.transform.localScale = Vector3.one;
        selectCard.anchorMin = Vector2.zero;
        selectCard.anchorMax = Vector2.one;
        // Anchors stretched to fill the row plus these offsets make the frame 20 units larger than
        // the row on each side.
        selectCard.offsetMax = new Vector2(20, 20);
        selectCard.offsetMin = new Vector2(-20, -20);
        // UI children draw in sibling order, so as first sibling the frame draws behind the row's
        // own content.
        selectCard.transform.SetAsFirstSibling();
        btnClaimGift.SetState(!newMailBoxItem.MailInfo.IsClaim);
        // Gift mail shows "Claim" and any other mail shows "Read"; both run the same claim
        // handler.
        btnClaimGift.SetTitle(newMailBoxItem.MailInfo.Type == MailType.Gift ? "Claim" : "Read", ButtonBase.TitleType.TMP);
        ShowDetailMailContent(newMailBoxItem.MailInfo);
    }

    /// <summary>
    /// Shows content of mail box.
    /// </summary>
    /// <param name="mail"></param>
    private void ShowDetailMailContent(MessageInfo mail)
    {
        if (mail == null)
            return;

        txtMailContent.text = mail.Description;
        // The gift icon shows the unlocked sprite once the gift is claimed and the locked sprite
        // before that.
        if (mail.Type == MailType.Gift)
        {
            giftIcon.gameObject.SetActive(true);
            giftIcon.sprite = mail.IsClaim ? giftUnlock : giftLock;
            giftIcon.SetNativeSize();
        }
        else
            giftIcon.gameObject.SetActive(false);

        btnClaimGift.SetState(!mail.IsClaim);
    }

    private void AssignVariable()
    {
    }

    private void AssignEventButton()
    {
        btnClaimAll.onClick.AddListener(OnClaimAllClicked);
        btnSort.onClick.AddListener(OnSortClicked);
        btnDeleteAll.onClick.AddListener(OnDeleteAllMailClick);
        btnDeleteSelected.onClick.AddListener(OnDeleteSelectedMailClick);
        btnClaimGift.onClick.AddListener(OnClaimGiftClicked);
    }

    /// <summary>
    /// Claims the selected row, greys the button, swaps a visible gift icon to unlocked, then saves
    /// the cache so the claimed flag persists.
    /// </summary>
    private void OnClaimGiftClicked()
    {
        if (currentSelected == null)
            return;
        currentSelected.GetComponent<MailBoxItem>().OnClaimed();
        btnClaimGift.SetState(false);
        if (giftIcon.gameObject.activeSelf)
        {
            giftIcon.sprite = giftUnlock;
            giftIcon.SetNativeSize();
        }
        NotificationText.Instance.Show("Successfully", NotificationText.NoticeType.Info);
        SaveMailBoxCached();
    }
    
    /// <summary>
    /// Claims every row in list order; rows already claimed return early inside OnClaimed, so no
    /// gift pays out twice.
    /// </summary>
    private void OnClaimAllClicked()
    {
        for (int i = 0; i < listMailBoxItem.Count; i++)
        {
            listMailBoxItem[i].OnClaimed();
        }
        btnClaimGift.SetState(false);
        if (giftIcon.gameObject.activeSelf)
        {
            giftIcon.sprite = giftUnlock;
            giftIcon.SetNativeSize();
        }
        NotificationText.Instance.Show("Successfully", NotificationText.NoticeType.Info);
        SaveMailBoxCached();
    }

    /// <summary>
    /// Toggles between date order and spawn order by changing only the rows' sibling indexes, since
    /// layout follows sibling order.
    /// </summary>
    private void OnSortClicked()
    {
        if (sortType == 1)
        {
            sortType = 2;
            // Uses MailBoxItem.CompareTo, newest first. List.Sort is not stable, so rows with
            // equal times may swap places.
            listMailBoxItem.Sort();
            for (int i = 0; i < listMailBoxItem.Count; i++)
            {
                var item = listMailBoxItem[i];
                item.indexAfterSort = i;
                item.transform.SetSiblingIndex(i);
            }
        }
        else
        {
            // The list itself stays in date order; only the on-screen order returns to each row's
            // spawn index.
            sortType = 1;
            for (int i = 0; i < listMailBoxItem.Count; i++)
            {
                var item = listMailBoxItem[i];
                item.transform.SetSiblingIndex(item.indexBeforeSort);
            }
        }
    }

    //Load the list Mail Cached.
    private void LoadMailBoxCached()
    {
        // A non-empty pref always replaces the in-memory cache. An empty pref creates and saves an
        // empty cache only when none exists yet.
        if (!string.IsNullOrEmpty(PrefData.MailBox))
            listMailCache = JsonUtility.FromJson<ServerMessageData>(PrefData.MailBox);
        else if (listMailCache == null)
        {
            listMailCache = new ServerMessageData();
            listMailCache.Data = new List<MessageInfo>();
            SaveMailBoxCached();
        }
    }

    //Save the list Mail Cached
    private void SaveMailBoxCached()
    {
        PrefData.MailBox = JsonUtility.ToJson(listMailCache);
    }

    //Add mail to the list Mail Cached
    private void AddElementMailBox(MessageInfo mailInfo)
    {
        // A missing or empty cache is reloaded from the pref first, so the add goes to the
        // persisted data.
        if (listMailCache == null || listMailCache.Data == null || listMailCache.Data.Count == 0)
            LoadMailBoxCached();
        listMailCache.Data.Add(mailInfo);
        SaveMailBoxCached();
    }

    //Add mail list to the list Mail cached. 
    private void AddListMailBox(List<MessageInfo> mailInfo)
    {
        if (listMailCache == null || listMailCache.Data == null || listMailCache.Data.Count == 0)
            LoadMailBoxCached();
        listMailCache.Data.AddRange(mailInfo);
        SaveMailBoxCached();
    }

    //Remove mail from the list Mail cached.
    private void RemoveElementMailBox(MessageInfo mailInfo)
    {
        if (listMailCache == null || listMailCache.Data == null || listMailCache.Data.Count == 0)
            LoadMailBoxCached();
        // Removes the first cached entry equal to mailInfo, then saves.
        listMailCache.Data.Remove(mailInfo);
        SaveMailBoxCached();
    }

    //Remove mail list from the list Mail cached.
    private void RemoveListMailBox(List<MessageInfo> mailInfo)
    {
        if (listMailCache == null || listMailCache.Data.Count == 0)
            LoadMailBoxCached();
        for (int i = 0; i < mailInfo.Count; i++)
        {
            listMailCache.Data.Remove(mailInfo[i]);
        }
        // The caller's list is emptied after its entries are removed from the cache.
        mailInfo.Clear();
        SaveMailBoxCached();
    }

    private void OnDeleteSelectedMailClick()
    {
        // Deletion runs only through the confirm popup's callback, not directly on click.
        Popup.Instance.ShowConfirmPopup(DeleteSelectedMail, null, "Are you sure?", "Delete This");
    }

    private void OnDeleteAllMailClick()
    {
        Popup.Instance.ShowConfirmPopup(DeleteAllMail, null, "Are you sure?", "Delete All");
    }

    private void DeleteAllMail()
    {
        // Each DeleteSelectedMail call removes the current row and selects another, so calling it
        // once per row empties the list.
        for (var i = listMailBoxItem.Count - 1; i >= 0; i--)
            DeleteSelectedMail();
        ShowContent(false);
    }

    //Delete mail box item and mail box from the cached.
    private void DeleteSelectedMail()
    {
        if (currentSelected == null)
            return;
        // The frame is detached first because destroying the row would destroy it as a child too.
        selectCard.transform.parent = null;
        var mailBoxItem = currentSelected.GetComponent<MailBoxItem>();
        var indexBeforeSort = mailBoxItem.indexBeforeSort;
        var indexAfterSort = mailBoxItem.indexAfterSort;
        var index = listMailBoxItem.IndexOf(mailBoxItem);
        // The cache entry is removed and saved before the row object is destroyed.
        RemoveElementMailBox(mailBoxItem.MailInfo);
        listMailBoxItem.RemoveAt(index);
        Destroy(currentSelected.gameObject);
        currentSelected = null;
        // Closes the gap left by the deleted row. Deleting spawn index 1 from {0,1,2} turns the
        // row at 2 into 1, so indexes stay 0 to n-1 for restoring order.
        for (int i = 0; i < listMailBoxItem.Count; i++)
        {
            var item = listMailBoxItem[i];
            if (item.indexBeforeSort > indexBeforeSort)
                item.indexBeforeSort--;
            if (item.indexAfterSort > indexAfterSort)
                item.indexAfterSort--;
        }
        // The row now at spawn index 0 becomes the new selection.
        foreach (var item in listMailBoxItem)
        {
            if (item.indexBeforeSort == 0)
                currentSelected = item.GetComponent<ButtonBase>();
        }
        // No row left means the list is empty, so the empty state is shown instead of invoking a
        // click.
        if (currentSelected == null)
        {
            ShowContent(false);
            return;
        }
        currentSelected.onClick.Invoke();
    }

}
