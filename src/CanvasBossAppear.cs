/*
 * Shows one of two overlays on a canvas: a boss banner with background, portrait and name, or a
 * dialog line between the player's character and a boss portrait. Callers may fill it through
 * SetupBoss or SetUpDialog before Start; otherwise Start fills the banner from the current zone.
 * Start then picks the path by isBoss. The boss path plays the Animator's Show and Hide triggers
 * and recycles the object. The dialog path only activates its content and waits for an outside
 * call to Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class CanvasBossAppear : MonoBehaviour {
    public bool isBoss;

    [Header("Boss Appear")]
    [SerializeField]
    GameObject bossContent;
    [SerializeField]
    private TextMeshProUGUI _txtBossName;
    [SerializeField]
    private Image _imgBoss;
    [SerializeField]
    private Image _imgBG;

    [Header("Dialog Appear")]
    [SerializeField]
    GameObject dialogContent;
    [SerializeField]
    private Transform characterContainer;
    [SerializeField]
    private Image imgBoss;
    [SerializeField]
    private TextMeshProUGUI txtDialogContent;

    private Animator _animator;

    [SerializeField]
    private Sprite _spriteBoss1BG;
    [SerializeField]
    private Sprite _spriteBoss2BG;
    [SerializeField]
    private Sprite _spriteBoss3BG;
    [SerializeField]
    private Sprite _spriteBoss4BG;

    int currentZone = 1;

    /// <summary>
    /// Set by SetupBoss, so a caller's setup made before Start is not replaced by the zone
    /// defaults.
    /// </summary>
    bool gotSetup = false;

    void Awake() {
        _animator = GetComponent<Animator>();
    }

    void Start() {
        // SetUpDialog does not set gotSetup, so on the dialog path this still runs SetupBoss,
        // which deactivates dialogContent; ShowDialog below turns it back on.
        if (!gotSetup) LoadSpriteByZone();

        if (isBoss) ShowBoss();
        else ShowDialog();
    }

    private void LoadSpriteByZone() {
        currentZone = PrefData.CurrentZone;
        // Zones outside 1 to 4 match no case, leaving the sprites and name the prefab already
        // holds.
        switch (currentZone) {
            case 1:
                SetupBoss(_spriteBoss1BG, Global.Instance.SpriteCache.GetBossUISprite("E10"), "Grumpy Bear");
                break;
            case 2:
                SetupBoss(_spriteBoss2BG, Global.Instance.SpriteCache.GetBossUISprite("E15"), "Chihulk");
                break;
            case 3:
                SetupBoss(_spriteBoss3BG, Global.Instance.SpriteCache.GetBossUISprite("E20"), "Santa");
                break;
            case 4:
                SetupBoss(_spriteBoss4BG, Global.Instance.SpriteCache.GetBossUISprite("E40"), "K'huza");
                break;
        }
    }

    public void SetupBoss(Sprite bg, Sprite bossIcon, string bossName, bool bossNativeSize = true) {
        dialogContent.SetActive(false);

        gotSetup = true;
        _imgBG.sprite = bg;
        _imgBoss.sprite = bossIcon;
        _imgBoss.GetComponent<FitSizeTool>().OnFitSize();

        _txtBossName.text = bossName;
        if (bossNativeSize) _imgBoss.SetNativeSize();
    }

    public void SetUpDialog(string iCharacter, string iBoss, string content, bool bossTalkTurn) {    
        bossContent.SetActive(false);
        txtDialogContent.text = content;
        // The character UI is built only while the container is empty, so later calls on the same
        // instance keep the first one.
        if (characterContainer.childCount == 0)
            Global.Instance.PrefabCache.UpdateCharacterUI(
                characterContainer, PrefData.CurrentCharacter, DataManager.instance.GetCharacter(PrefData.CurrentCharacter).CurrentSkinId);
        if (iBoss == string.Empty) imgBoss.gameObject.SetActive(false);
        else {
            imgBoss.gameObject.SetActive(true);
            imgBoss.sprite = Global.Instance.SpriteCache.GetBossUISprite(iBoss);
            imgBoss.GetComponent<FitSizeTool>().OnFitSize();
        }

        // With bossTalkTurn true the character takes slot 3 and the boss slot 1; UGUI draws later
        // siblings on top, so the character is drawn over the boss, and false reverses it.
        characterContainer.SetSiblingIndex(bossTalkTurn ? 3 : 1);
        imgBoss.transform.SetSiblingIndex(bossTalkTurn ? 1 : 3);
    }

    void ShowDialog() {
        if (!dialogContent.activeInHierarchy) dialogContent.SetActive(true);
    }

    void ShowBoss() {
        if (!bossContent.activeInHierarchy) bossContent.SetActive(true);
        StartCoroutine(OnShow());
    }

    public void Hide() {
        if (gameObject == null) return;
        gameObject.SetActive(false);
        gameObject.Recycle();
    }

    IEnumerator OnShow() {
        _animator.SetTrigger("Show");
        // The boss path lasts about 1.75s: 1.2s shown plus 0.55s for the hide animation, after
        // which Hide recycles the object.
        yield return new WaitForSeconds(1.2f);
        yield return StartCoroutine(OnHide());
    }

    IEnumerator OnHide() {
        _animator.SetTrigger("Hide");
        yield return new WaitForSeconds(.55f);
        Hide();
    }
}
