/*
 * Shows the collected-item icon and count in the in-game HUD. SetupUI picks the icon from the game
 * mode and mini-mode type. SetValue writes the count, and in mini mode adds the season target as
 * value/target, re-reading that target on enable and on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameCollectUI : MonoBehaviour
{
    [SerializeField]
    private Image _imgIcon;
    [SerializeField]
    private Text _txtValue;

    /// <summary>
    /// Mini-mode icons: b1 goes with DEFEND, b2 with MATRIX and b3 with JUMPQUEST, the same pairing
    /// UpdateTargetNo uses for Target1No to Target3No.
    /// </summary>
    [SerializeField]
    private Sprite _b1Icon, _b2Icon, _b3Icon;

    private int _currentTarget;

    public void OnEnable()
    {
        UpdateTargetNo();
    }
    
    public void SetupUI(GameMode mode, MiniModeType minimodeType = MiniModeType.DEFEND)
    {
        switch (mode)
        {
            case GameMode.StoryMode:
                // Story mode uses the shared coin sprite resized to 53 by 53; other modes besides
                // mini leave the icon unchanged.
                _imgIcon.sprite = Global.Instance.SpriteCache.GetCommonSprite("icon_coin");
                _imgIcon.rectTransform.sizeDelta = new Vector2(53, 53);
                break;
            case GameMode.MiniMode:
                switch (minimodeType)
                {
                    case MiniModeType.DEFEND:
                        _imgIcon.SetImage(_b1Icon);
                        break;
                    case MiniModeType.JUMPQUEST:
                        _imgIcon.SetImage(_b3Icon);
                        break;
                    case MiniModeType.MATRIX:
                        _imgIcon.SetImage(_b2Icon);
                        break;
                }
                break;
        
        }
        

    }

    public void SetValue(int value)
    {
        switch (GameManager.Instance.gameMode)
        {
            case GameMode.StoryMode:
            case GameMode.SpecialMode:
                _txtValue.text = value.ToString();
                break;
            case GameMode.MiniMode:
                UpdateTargetNo();
                // For example, a value of 7 with a target of 20 shows 7/20; modes not listed leave
                // the text unchanged.
                _txtValue.text = $"{value}/{_currentTarget}";
                break;
        
        }
        
    }

    private void UpdateTargetNo()
    {
        if (GameManager.Instance.gameMode == GameMode.MiniMode)
        {
            // The target follows the mini-mode panel's current mode, not the type passed to
            // SetupUI, and an unlisted type throws.
            switch (Menu.Instance.MinimodePanel.currentMode)
            {
                case MiniModeType.DEFEND:
                    _currentTarget = DataManager.instance.CurrentSeason.Target1No;
                    break;
                case MiniModeType.MATRIX:
                    _currentTarget = DataManager.instance.CurrentSeason.Target2No;
                    break;
                case MiniModeType.JUMPQUEST:
                    _currentTarget = DataManager.instance.CurrentSeason.Target3No;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        else
        {
            _currentTarget = 0;
        }
       
    }
}
