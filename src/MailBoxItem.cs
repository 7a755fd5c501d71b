/*
 * One row in the mailbox list that shows a message and can claim it. UpdateMail binds a
 * MessageInfo and refreshes the title, time, icon and claimed mask. OnClaimed marks that same
 * MessageInfo as claimed and, for gift mail, grants its rewards through PrefData and DataManager.
 * The two public indexes are read and written by the owning list panel to restore or track sort
 * order. CompareTo orders rows by their time strings, newest first.
 */
using System;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MailBoxItem : MonoBehaviour, IComparable<MailBoxItem>
{
    [SerializeField]
    private TextMeshProUGUI txtTitle;

    [SerializeField]
    private TextMeshProUGUI txtTime;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image blackMask;

    /// <summary>
    /// Position in the spawn order, kept contiguous from zero by the list panel when rows are
    /// deleted, so the unsorted order can be restored.
    /// </summary>
    public int indexBeforeSort;

    /// <summary>
    /// Position after the last date sort; it stays 0 for rows that have never been sorted.
    /// </summary>
    public int indexAfterSort;

    public MessageInfo MailInfo
    {
        get; private set;
    }

    /// <summary>
    /// Keeps a reference to the given MessageInfo, not a copy, so later claim changes reach whoever
    /// else holds that object.
    /// </summary>
    public void UpdateMail(MessageInfo mailBoxInfo, Sprite icon)
    {
        MailInfo = mailBoxInfo;
        txtTitle.text = mailBoxInfo.Title;
        txtTime.text = mailBoxInfo.Time;
        this.icon.sprite = icon;
        this.icon.GetComponent<FitSizeTool>().OnFitSize();
        // The dark mask marks rows already claimed.
        blackMask.gameObject.SetActive(MailInfo.IsClaim);
    }

    public void OnClaimed()
    {
        // Returning early when the mail is already claimed means a gift's rewards are granted at
        // most once per MessageInfo.
        if (MailInfo.IsClaim)
            return;
        MailInfo.IsClaim = true;
        if (!blackMask.gameObject.activeInHierarchy)
            blackMask.gameObject.SetActive(true);
        // Only gift mail carries rewards; other mail is just marked claimed and masked.
        if (MailInfo.Type == MailType.Gift)
            GetMailReward(MailInfo.Data);
    }

    private void GetMailReward(GiftReward gift)
    {
        // Each reward collection is optional; a null gift, collection or entry is skipped rather
        // than throwing.
        if (gift == null)
            return;
        if (gift.Currencies != null)
        {
            foreach (var currency in gift.Currencies)
            {
                // Currency kinds with no case here are ignored without error.
                switch (currency.Currency)
                {
                    case SMCurreny.Coin:
                        PrefData.UpdateCoin(currency.Value, false, true);
                        break;
                    case SMCurreny.Diamond:
                        PrefData.UpdateGem(currency.Value, false, true);
                        break;
                    case SMCurreny.WSpells:
                        PrefData.UpdateSpellsSword(currency.Value, true);
                        break;
                    case SMCurreny.CSpells:
                        PrefData.UpdateSpellsHero(currency.Value, true);
                        break;
                    case SMCurreny.PSpells:
                        PrefData.UpdateSpellsPet(currency.Value, true);
                        break;
                }
            }
        }
        if (gift.Characters != null)
        {
            foreach (var ch in gift.Characters)
            {
                if (ch == null)
                    continue;
                DataManager.instance.SaveCharacter(ch.ID, ch.SkinID, ch.CurrentLevel);
            }
        }
        if (gift.Swords != null)
        {
            foreach (var sword in gift.Swords)
            {
                if (sword == null)
                    continue;
                DataManager.instance.SaveWeaponOwned(sword.ID, sword.SkinID, sword.CurrentLevel);
            }
        }
        if (gift.Materials != null)
        {
            foreach (var material in gift.Materials)
            {
                if (material == null)
                    continue;
                // A material without an ID is skipped, so it is never added to the owned
                // materials.
                if (string.IsNullOrEmpty(material.Id))
                    continue;
                DataManager.instance.OwnedMaterials.AddItem(material.Id, material.Amount);
            }
        }
    }

    /// <summary>
    /// Splits a dash-separated time into three numbers stored back to front. For "12-3-7", the
    /// first part goes to index 2 and the last to index 0, giving {7, 3, 12}.
    /// </summary>
    private int[] _convertTimeToArray(string time)
    {
        var values = new int[3];
        // The loop stops at the end of the string or after a third dash, when i drops below 0. Any
        // characters after that are ignored.
        for (int i = 2, j = 0; j < time.Length && i >= 0; j++)
        {
            if (time[j] == '-')
            {
                i--;
                continue;
            }

            // Builds each number digit by digit. Characters other than digits are not rejected.
            values[i] = values[i] * 10 + (time[j] - '0');
        }
        return values;
    }


    /// <summary>
    /// Compares index 0 first, which holds the last part of the time string, then indexes 1 and 2.
    /// With {7,3,12} against {7,4,1}, index 1 decides and 3 &lt; 4 returns 1, so the second row
    /// sorts first.
    /// </summary>
    public int CompareTo(MailBoxItem other)
    {
        // Descrease by date
        var date1 = MailInfo.Time;
        var date2 = other.MailInfo.Time;
        // A row whose time is null compares equal to every other row.
        if (date1 == null || date2 == null)
            return 0;

        var values1 = _convertTimeToArray(date1);
        var values2 = _convertTimeToArray(date2);

        for (var i = 0; i < values1.Length; i++)
        {
            if (values1[i] > values2[i])
                return -1;
            if (values1[i] < values2[i])
                return 1;
        }
        return 0;
    }
}
