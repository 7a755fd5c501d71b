/*
 * Level button for an ordinary story stage: UpdateData stores the level mission and enemy list,
 * then the lock state decides whether the level number and earned stars are shown. A click
 * switches to story mode and then opens the equipment panel for this item.
 */
using System;
using TMPro;
using UnityEngine;

public class StoryMapNormalItem : StoryMapItem {

	[SerializeField] private TextMeshProUGUI txtLevel;

	[SerializeField] private GameObject[] stars;
	public SMLevelMission data { get; private set; }

    public ZoneName _zoneUI;
    public string[] enemies;  //0: Main, 1: sub

    public override void OnClicked()
    {
        base.OnClicked();
        Menu.Instance.ShowEquipmentPanel(this);
    }

    public void UpdateData( SMLevelMission newData = null, bool locked = true, string[] listEnemy = null)
    {
		// A null mission leaves everything unchanged, including enemies and lock state.
		if(newData == null) {
			return;
		}
        this.enemies = listEnemy;
		this.data = newData;
		UpdateLockStatus(locked);
	}

	public override void UpdateLockStatus(bool locked)
    {
		base.UpdateLockStatus(locked);
		// Unlocking reads data, so UpdateData must have stored a mission first.
		if (!locked) {
			if(txtLevel) {
				txtLevel.text = data.level.ToString();
			}
			UpdateStars(data.GetStars());
		}
	}

	private void UpdateStars(int number)
    {
		// With three star objects and 2 earned, stars 0 and 1 show and star 2 hides.
		for(int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(i < number);
		}
	}

	public override void SetReferenceObject (GameObject mainBtn, GameObject lockGr, GameObject unlockGr) {
		base.SetReferenceObject(mainBtn, lockGr, unlockGr);
	}

	public void SetReferenceObjectNormal (GameObject txtLvl, GameObject[] stars, GameObject mainBtn, GameObject lockGr, GameObject unlockGr) {
		if(txtLvl != null) {
			txtLevel = txtLvl.GetComponent<TextMeshProUGUI>();
		}
		// The array is copied, so later changes to the caller's array do not reach this item.
		this.stars = new GameObject[stars.Length];
		Array.Copy(stars, this.stars, stars.Length);
		SetReferenceObject(mainBtn, lockGr, unlockGr);
	}
}
