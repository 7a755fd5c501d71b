/*
 * Craft-success popup. Show expects a Params carrying the weapon's icon and name. It sets the
 * image at native size and the label, plays the craft-success clip once through the attached
 * AudioSource, and then runs the base show. While the popup is shown, Update turns the halo 10
 * degrees per second, and Hide stops that turning.
 */
using Sydelio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SuccessCraftingPanel : MonoFrame
{
    [SerializeField] private Image iconWeapon;
    [SerializeField] private Transform halo;
    [SerializeField] private TextMeshProUGUI nameWeapon;

    private bool isShowing = false;
    public override void Show(object arrayData = null, bool animated = false)
    {
        // arrayData must be a Params; null fails on the next line and any other type fails the
        // cast.
        var weaponInfo = (Params) arrayData;
        
        Show(weaponInfo.icon, weaponInfo.name);
        base.Show(arrayData, animated);
    }

    private void Show(Sprite icon, string nameWeapon)
    {
        gameObject.SetActive(true);
        isShowing = true;
        this.iconWeapon.sprite = icon;
        this.iconWeapon.SetNativeSize();
        this.nameWeapon.text = nameWeapon;
        // Needs an AudioSource on the same object; the clip and volume come from SoundManager each
        // time.
        var audio = GetComponent<AudioSource>();
        audio.loop = false;
        audio.clip = SoundManager.instance.craftSuccess.Clip;
        audio.volume = SoundManager.instance.craftSuccess.Volume;
        audio.Play();
    }

    public override void Hide(bool animated = true)
    {
        base.Hide(animated);
        isShowing = false;
    }

    private void Update()
    {
        if (isShowing)
        {
            halo.Rotate(Vector3.forward, 10 * Time.deltaTime);
        }
    }

    public class Params
    {
        public Sprite icon;
        public string name;

        public Params(Sprite icon, string name)
        {
            this.icon = icon;
            this.name = name;
        }
    }
}
