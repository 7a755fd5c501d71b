/*
 * Rating prompt that shows itself as soon as it starts. OK opens the store page, marks the prompt
 * done, grants the gem reward and destroys the popup. Never marks it done without a reward, and
 * Later only hides it, leaving the flag unset.
 */
using Sydelio.Common;
using UnityEngine;

public class RatePopup : MonoFrame
{
    [SerializeField]
    private ButtonBase neverBtn;
    [SerializeField]
    private ButtonBase laterBtn;
    [SerializeField]
    private ButtonBase oKBtn;
    
    protected override void Start()
    {
        base.Start();
        
        neverBtn.onClick.AddListener(OnButtonNeverClicked);
        laterBtn.onClick.AddListener(OnButtonLaterClicked);
        oKBtn.onClick.AddListener(OnButtonYesClicked);

        Show(null, false);
    }

    private void OnButtonYesClicked()
    {
        Utilities.ShowAppInStore();
        PrefData.RatePopupDone = true;
        PrefData.UpdateGem(GiveawayItemId.GiveGemWhenDone, false, true);
        Hide();
        Destroy(gameObject);
    }
    
    private void OnButtonLaterClicked()
    {
        Hide();
    }

    private void OnButtonNeverClicked()
    {
        PrefData.RatePopupDone = true;
        Destroy(gameObject);
        Hide();
    }
}
