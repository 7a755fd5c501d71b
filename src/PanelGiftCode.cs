/*
 * Sends a typed code to a remote endpoint when OK is pressed and reacts to the numeric status in
 * the JSON reply. The click shows a loading icon and starts a coroutine, which waits for the
 * reply, parses it, then shows a notice, a reward popup or debug settings before hiding the icon.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftCode : MonoBehaviour
{
    [SerializeField] private TMP_InputField inputCode;
    [SerializeField] private ButtonBase btnOK;

    [Header("prefabs")]
    [SerializeField] private GameObject rewardPrefab;
    private void Start()
    {
        // Wired in Start, so clicks reach OnButtonClicked only after the component has started.
        btnOK.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        // Empty input returns before the loading icon is shown, so nothing needs hiding.
        if (string.IsNullOrEmpty(inputCode.text))
        {
            return;
        }

        LoadingIcon.Instance.Show();
        StartCoroutine(CheckGiftcode(inputCode.text));
    }

    IEnumerator CheckGiftcode(string giftcode)
    {
        // The code is escaped so characters such as spaces or ampersands stay part of the query
        // value.
        var url = string.Format("{0}{1}", "https://v2.gamestudio.example/api/swordman/giftcode?code=", System.Uri.EscapeDataString(giftcode));
        using (WWW www = new WWW(url))
        {
            yield return www;

            Utilities.Log("Data: " + www.text);

            GiftCodeRewardData result = null;
            try
            {
                // A parse failure leaves result null, which falls into the invalid-code branch
                // below.
                result = JsonUtility.FromJson<GiftCodeRewardData>(www.text);
            }
            catch (System.Exception)
            {
            }

            if (result == null)
            {
                InvalidGiftCode();
            }
            else
            {
                //-1 => Already used
                if (result.Status == -1)
                {
                    NotificationText.Instance.Show("This code already used!", NotificationText.NoticeType.Error);
                }

                //1 => Reward
                else if (result.Status == 1)
                {
                    // The field is cleared only on status 1 or 2; every other status keeps the
                    // typed code.
                    inputCode.text = string.Empty;
                    if (result.Data != null)
                    {
                        Popup.Instance.ShowPopup<GiftCodeRewardPopup>(rewardPrefab, result.Data);
                    }
                    else
                    {
                        NotificationText.Instance.Show("Invalid GiftCode", NotificationText.NoticeType.Error);
                    }
                }
                else if (result.Status == 2)
                {
                    inputCode.text = string.Empty;
                    NotificationText.Instance.Show("You're now Developer", NotificationText.NoticeType.Info);
                    Menu.Instance.SettingPanel.EnableDebug(true);
                }
                else
                {
                    InvalidGiftCode();
                }
            }
        }

        // Reached after every status branch, so the icon shown in OnButtonClicked is closed.
        LoadingIcon.Instance.Hide();
    }

    private void InvalidGiftCode()
    {
        NotificationText.Instance.Show("Invalid GiftCode", NotificationText.NoticeType.Error);
    }
}
