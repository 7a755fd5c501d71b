/*
 * Persistent popup HUD. One instance survives scene loads, spawns popup frames from prefabs, and
 * shows the confirm dialog either directly or as a clone when one is already shown. Escape opens a
 * quit confirmation, but only when no Menu exists and no frame is current.
 */
using System;
using Sydelio.Common;
using UnityEngine;

public class Popup : HUD
{
    [Header("Popup")] 
    [SerializeField]
    private ConfirmPopup ConfirmPopup;

    public static Popup Instance { get; private set; }

    protected override void OnAwake()
    {
        // Only the first instance becomes Instance and stays across scene loads; later copies
        // destroy themselves.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else Destroy(gameObject);
    }

    protected override void OnUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && Menu.Instance == null && CurrentFrame == null)
        {
            ShowQuitGamePopup();
        }
    }

    public void ShowPopup<T>(GameObject popupPrefab, object data = null, Transform parent = null, bool dissmissCurrent = true) where T: MonoFrame
    {
        // If the prefab has no T component, Clone returns null and nothing is shown.
        var frame = Clone<T>(popupPrefab, parent);
        if (frame != null)
        {
            Show(frame, data, dissmissCurrent, false, true);
        }
            
        // The canvas camera is set to Camera.main on every call, so this canvas, which survives
        // scene loads, uses the current scene's camera.
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    private MonoFrame Clone<T>(GameObject prefab, Transform parent = null) where T : MonoFrame
    {
        // The object is spawned under the given parent, or under Popup itself if none is given. It
        // is made the last sibling so it draws above earlier frames, and it is stretched to fill
        // its parent.
        var go = ObjectPoolExtensions.Spawn(prefab, parent != null ? parent : transform);
        go.transform.SetAsLastSibling();
        go.transform.localScale = Vector3.one;
        go.transform.rectTransform().SetFullStretchOffset();
            
        var scr = go.GetComponent<T>();
        if (scr != null)
        {
            scr.IsInstance = true;
        }
        else
        {
            // A prefab without T is destroyed, and null is returned.
            Destroy(go);
        }

        return scr;
    }

    #region Confirm Popup

    public void ShowConfirmPopup(Action yesAction, Action noAction, string content,string title = "",bool tapToHide = true, string leftBtnTitle = "Yes", string rightBtnTitle = "No")
    {
        ConfirmPopup popup;
        // If the serialized dialog is already held by the HUD, a clone is made under the same
        // parent so a second confirmation can stack over the first.
        if (Contains(ConfirmPopup))
        {
            popup = (ConfirmPopup)Clone<ConfirmPopup>(ConfirmPopup.gameObject, ConfirmPopup.transform.parent);
        }
        else
        {
            popup = ConfirmPopup;
        }
        
        popup.transform.SetAsLastSibling();
        popup.Init(yesAction, noAction, content, title, leftBtnTitle, rightBtnTitle);
        // tapToHide is passed as the data argument, which ConfirmPopup.Show reads as a bool.
        Show(popup, tapToHide, false, true, false);
    }
    
    public void ShowConfirmPopup(Action yesAction, string content, bool useOnlyOKButton = true, string title = "", bool hideWhenClick = true)
    {
        ConfirmPopup popup;
        if (Contains(ConfirmPopup))
        {
            popup = (ConfirmPopup)Clone<ConfirmPopup>(ConfirmPopup.gameObject, ConfirmPopup.transform.parent);
        }
        else
        {
            popup = ConfirmPopup;
        }
        
        popup.transform.SetAsLastSibling();
        popup.Init(yesAction, content, useOnlyOKButton, title, hideWhenClick);
        // The data is always true here, so Back simply hides this form of the dialog.
        Show(popup, true, true, true, false);
    }
    
    public void ShowQuitGamePopup()
    {
        ShowConfirmPopup(Global.Instance.QuitGame, null, "Are you sure?", "Quit");
    }

    #endregion

}
