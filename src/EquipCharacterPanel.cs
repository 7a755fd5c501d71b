/*
 * Lists the owned, visible characters and highlights the equipped one. Start binds the buttons,
 * subscribes LoadItems to the character-change and skill-unlock events and the highlight handler
 * to the equip event, then builds the list. OnDestroy removes those same three listeners.
 * LoadItems rebuilds the list from scratch on every call and highlights the item whose ID matches
 * PrefData.CurrentCharacter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Sydelio.Common;

public class EquipCharacterPanel : MonoFrame
{
    [SerializeField] ButtonBase btnQuestion;
    [SerializeField] ButtonBase btnEquip;
    
    [Header("List Item")]
    [SerializeField] Transform itemContainer;
    [SerializeField] Transform selectedBorder;
    [SerializeField] GameObject itemPrefab;

    private List<EquipCharacterItem> listChar;
    /// <summary>
    /// Takes an object because the event dispatcher delivers one. Anything other than an
    /// EquipCharacterItem leaves the border's parent unchanged but still resets its local position
    /// and scale.
    /// </summary>
    private void OnCharacterSelectedChange(object characterItem)
    {
        var item = characterItem as EquipCharacterItem;
        if (item != null)
        {
            selectedBorder.SetParent(item.transform);
            selectedBorder.gameObject.SetActive(true);
            selectedBorder.SetAsFirstSibling();
        }
        selectedBorder.localPosition = Vector3.zero;
        selectedBorder.localScale = Vector3.one;
    }
    

    protected override void Start()
    {
        base.Start();
        RegisterButtonListener();
        EventDispatcher.AddListener((int)EventID.OnEquippedCharacter, OnCharacterSelectedChange);
        EventDispatcher.AddListener((int)EventID.CharacterChange, LoadItems);
        EventDispatcher.AddListener((int)EventID.SkillUnlocked, LoadItems);
        LoadItems();
    }

    private void OnEnable()
    {
        showCharCard();
    }

    private void showCharCard()
    {
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener((int)EventID.OnEquippedCharacter, OnCharacterSelectedChange);
        EventDispatcher.RemoveListener((int)EventID.CharacterChange, LoadItems);
        EventDispatcher.RemoveListener((int)EventID.SkillUnlocked, LoadItems);
    }

    public void LoadItems()
    {
        // Moving the border out of the container first keeps it from being among the children
        // cleared next.
        selectedBorder.SetParent(itemContainer.transform.parent);
        itemContainer.ClearChilds();
        listChar = new List<EquipCharacterItem>();
        var datas = DataManager.instance.OwnedCharacterData.Datas;
        int savedCharSelectedId = PrefData.CurrentCharacter;
        for (int i = 0; i < datas.Count; i++)
        {
            // Characters that are hidden or not owned get no item.
            if (datas[i].IsShow == false || !datas[i].IsOwn)
                continue;

            var item = itemPrefab.Spawn(itemContainer).GetComponent<EquipCharacterItem>();
            item.transform.localScale = Vector3.one;
            item.Init(datas[i]);
            // If no item matches the saved ID, the border stays parked under the container's
            // parent.
            if (item.characterInfo.ID == savedCharSelectedId)
            {
                OnCharacterSelectedChange(item);
            }
            listChar.Add(item);

        }
        showCharCard();
    }

    
    private void RegisterButtonListener()
    {
        btnEquip.onClick.AddListener(OnClickEquipButton);
        btnQuestion.onClick.AddListener(OnClickQuestionButton);
    }

    void OnClickQuestionButton()
    {
    }

    void OnClickEquipButton()
    {
        // The equip button only hides the panel.
        Hide();
    }

}
