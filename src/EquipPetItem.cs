/*
 * A selectable card in the pet list that shows a pet's name, its preview at its highest reached
 * skin, and its star level. Clicking the card passes the pet's ID to DataManager.SetSkinWasEquiped
 * and broadcasts OnEquippedPet with the card as the payload. Each enabled card subscribes to that
 * event, and so does the pet panel, which moves its selection border.
 */
using DG.Tweening;
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipPetItem : MonoBehaviour
{
    [SerializeField] Image bg;
    [SerializeField] ButtonBase mainButton;
    [SerializeField] Image[] starsLevel;
    [SerializeField] TMP_Text name;
    [SerializeField] Transform petParent;

    [SerializeField] Color smallerDamageColor;
    [SerializeField] Color greaterDamageColor;

    public PetInfor petInfo { get; private set; }

    private void OnEnable()
    {
        EventDispatcher.AddListener(EventID.OnEquippedPet, OnPetSelectedChange);
    }

    void OnDisable()
    {
        EventDispatcher.RemoveListener(EventID.OnEquippedPet, OnPetSelectedChange);
    }

    void OnPetSelectedChange(object petItem)
    {
        // The payload is the pet card that was picked.
        UpdateSelectedState((petItem as EquipPetItem).petInfo);
    }

    public void Init(PetInfor petInfo)
    {
        // Null input returns early, leaving the card as it was.
        if (petInfo == null)
            return;
        gameObject.SetActive(true);
        this.petInfo = petInfo;

        name.text = petInfo.Name;

        // The listener is cleared before adding, so calling Init again does not register the click
        // handler twice.
        mainButton.onClick.RemoveAllListeners();
        mainButton.onClick.AddListener(OnButtonSelectClicked);

        // The preview uses GetMaxSkinReach rather than a currently chosen skin.
        Global.Instance.PrefabCache.UpdatePetUI(petParent, petInfo.ID, petInfo.GetMaxSkinReach().ID);

        ShowStarLevel(petInfo.currentLevel);
    }

    public void SetInteractable(bool interactable)
    {
        mainButton.interactable = interactable;
    }

    public void ShowStarLevel(int currentLevel)
    {
        // Each call makes fresh material copies. _EffectAmount is 0 for stars with i <=
        // currentLevel and 1 above: level 1 gives stars 0 and 1 the value 0.
        for (int i = 0; i < starsLevel.Length; i++)
        {
            var starMat = Material.Instantiate(starsLevel[i].material);
            starMat.SetFloat("_EffectAmount", i <= currentLevel ? 0 : 1);
            starsLevel[i].material = starMat;
        }
    }

    public void UpdateSelectedState(PetInfor selectedPet)
    {
        bool equiped = selectedPet.ID == petInfo.ID;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnButtonSelectClicked()
    {
        // The equip call happens before the dispatch, so the event fires after the choice is
        // recorded.
        DataManager.instance.SetSkinWasEquiped(petInfo.ID);
        EventDispatcher.Dispatch(EventID.OnEquippedPet, this);
    }
}
