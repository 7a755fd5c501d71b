/*
 * Yes/No dialog, or single OK dialog, whose buttons run stored callbacks and then hide the frame
 * depending on per-button flags. One of the Init overloads has to run before the dialog is shown,
 * because they set the texts, the button layout and titles, and the callbacks that the listeners
 * wired in Start invoke. Show uses its data argument to decide whether Back simply hides the
 * dialog or acts as a No click.
 */
using System;
using Sydelio.Common;
using TMPro;
using UnityEngine;
public class ConfirmPopup : MonoFrame
{
    protected Action yesAction;
    protected Action noAction;  
    
    [SerializeField]
    private ButtonBase yesBtn;
    [SerializeField]
    private ButtonBase noBtn;
    [SerializeField]
    private TextMeshProUGUI titleText;
    [SerializeField]
    private TextMeshProUGUI contentText;

    /// <summary>
    /// Each Init sets these again; true means a click on that button also hides the dialog once its
    /// callback has run.
    /// </summary>
    private bool hideOnClickYes = true;
    private bool hideOnClickNo = true;

    protected override void Start()
    {
        base.Start();
        
        yesBtn.onClick.AddListener(OnButtonYesClicked);
        noBtn.onClick.AddListener(OnButtonNoClicked);
    }

    public void ReShow()
    {
        
    }
    
    public override void Show(object data = null, bool animated = false)
    {
        base.Show(data, animated);
        // Data is read as a bool, and null counts as true. A non-null value of any other type
        // throws InvalidCastException.
        tapGroundToHide = data != null ? (bool) data : true;
    }

    public void Init(Action yesAction, Action noAction, string content, string title = "", string leftBtnTitle = "Yes", string rightBtnTitle = "No", 
        bool hideOnYes = true, bool hideOnNo = true)
    {
        // The buttons go back to x = -210 and x = 210, keeping their y. The single-button Init
        // centres one button at x = 0 and hides the other on this same reused instance, so this
        // reset is needed.
        yesBtn.rectTransform().anchoredPosition = new Vector2(-210f, yesBtn.rectTransform().anchoredPosition.y);
        noBtn.rectTransform().anchoredPosition = new Vector2(210f, noBtn.rectTransform().anchoredPosition.y);

        yesBtn.SetTitle(leftBtnTitle, ButtonBase.TitleType.TMP);
        noBtn.SetTitle(rightBtnTitle, ButtonBase.TitleType.TMP);
        
        yesBtn.gameObject.SetActive(true);
        noBtn.gameObject.SetActive(true);
        
        contentText.text = content;
        titleText.text = title;

        this.hideOnClickYes = hideOnYes;
        this.hideOnClickNo = hideOnNo;

        this.yesAction = yesAction;
        this.noAction = noAction;
    }
    
    /// <summary>
    /// Single-button form. The remaining button is titled OK; with useOnlyOKButton false it is the
    /// No button, which then runs the given action.
    /// </summary>
    public void Init(Action yesAction, string content, bool useOnlyOKButton = true, string title = "", bool hideWhenClick = true)
    {
        if (useOnlyOKButton)
        {
            noBtn.gameObject.SetActive(false);
            yesBtn.rectTransform().anchoredPosition = new Vector2(0f, yesBtn.rectTransform().anchoredPosition.y);
            yesBtn.SetTitle("OK", ButtonBase.TitleType.TMP);
            yesBtn.gameObject.SetActive(true);
        }
        else
        {
            yesBtn.gameObject.SetActive(false);
            noBtn.rectTransform().anchoredPosition = new Vector2(0f, noBtn.rectTransform().anchoredPosition.y);
            noBtn.SetTitle("OK", ButtonBase.TitleType.TMP);
            noBtn.gameObject.SetActive(true);
            this.noAction = yesAction;
            hideOnClickNo = hideWhenClick;
        }

        // Both branches set hideOnClickYes, but only the else branch sets hideOnClickNo, so with
        // useOnlyOKButton true the No flag keeps the value from the previous Init.
        hideOnClickYes = hideWhenClick;
        titleText.text = title;
        
        contentText.text = content;

        this.yesAction = yesAction;
    }

    private void OnButtonYesClicked()
    {
        // The callback runs before Hide. A null callback is skipped, and the dialog can still
        // hide.
        if(yesAction != null)
            yesAction.Invoke();
        if(hideOnClickYes)
            Hide();
    }

    private void OnButtonNoClicked()
    {
        if (noAction != null)
            noAction.Invoke();
        if(hideOnClickNo)
            Hide();
    }

    public override void Back(bool animate = true)
    {
        // tapGroundToHide is set in Show. When false, Back counts as a No click: it runs noAction
        // and hides only if hideOnClickNo is true.
        if (this.tapGroundToHide)
        {
            this.Hide();
        }
        else
        {
            OnButtonNoClicked();
        }
    }
}
