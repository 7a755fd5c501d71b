using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's HP bar on the in-game panel: hidden until the boss's HP is first set, then filled by
/// the share of HP left.
/// </summary>
public class BossHPBar : MonoBehaviour
{
    [SerializeField] private Image imgFill;
    [SerializeField] private TMP_Text txtName;
    [SerializeField] private TMP_Text txtHP;

    public void setName(string name)
    {
        txtName.text = name;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void setCurrentHP(float current, int max)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        float hp = Mathf.Max(0f, current);
        imgFill.fillAmount = max > 0 ? Mathf.Clamp01(hp / max) : 0f;
        txtHP.text = $"{Mathf.CeilToInt(hp)}/{max}";
    }
}
