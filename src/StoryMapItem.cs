/*
 * Base for a story map level button that shows either a lock group or an unlocked group and
 * accepts clicks only when unlocked; subclasses add data and react to clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class StoryMapItem : MonoBehaviour {

	[SerializeField] protected Button mainButton;
	[SerializeField] private GameObject lockGroup;
	[SerializeField] private GameObject unLockedGroup;

	/// <summary>
	/// Read from the unlocked group's own active flag, so it reflects the last UpdateLockStatus
	/// call.
	/// </summary>
	public bool Unlocked { get { return unLockedGroup.activeSelf; } }

	public virtual void UpdateLockStatus (bool locked) {
		mainButton.interactable = false;
		// Listeners are cleared first so repeated calls never stack several OnClicked handlers.
		mainButton.onClick.RemoveAllListeners();
		lockGroup.SetActive(locked);
		unLockedGroup.SetActive(!locked);
		if(!locked) {
			mainButton.interactable = true;
			mainButton.onClick.AddListener(OnClicked);
		}
	}

	public virtual void SetSelected(Transform currentCharacter) {
		// Moves the character marker into this item's unlocked group, drawn last among its
		// siblings, centred and at unit scale.
		currentCharacter.SetParent(unLockedGroup.transform);
		currentCharacter.SetAsLastSibling();
		currentCharacter.localPosition = Vector3.zero;
		currentCharacter.localScale = Vector3.one;
	}

	public virtual void OnClicked ()
    {
		Global.Instance.SetGameMode(GameMode.StoryMode);
    }

	public virtual void SetReferenceObject (GameObject mainBtn, GameObject lockGr, GameObject unlockGr) {
		mainButton = mainBtn.GetComponent<Button>();
		lockGroup = lockGr;
		unLockedGroup = unlockGr;
	}

}
