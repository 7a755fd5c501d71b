using TMPro;
using UnityEngine;

/// <summary>
/// The mini-mode countdown of the in-game panel: counts down in game time (it stops while the game
/// is paused) and shows "mm:ss". When it runs out, the run ends with the time-up result.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    [SerializeField] private TMP_Text txtTime;

    private float remaining;
    private bool running;

    private void Update()
    {
        if (!running)
        {
            return;
        }
        remaining = Mathf.Max(0f, remaining - Time.deltaTime);
        ShowTime();
        if (remaining <= 0f)
        {
            running = false;
            GameManager.Instance.EndMiniMode(false);
        }
    }

    public void Init(float seconds)
    {
        remaining = Mathf.Max(0f, seconds);
        running = true;
        ShowTime();
    }

    public void Reset()
    {
        running = false;
        remaining = 0f;
        ShowTime();
    }

    private void ShowTime()
    {
        int seconds = Mathf.CeilToInt(remaining);
        txtTime.text = $"{seconds / 60:00}:{seconds % 60:00}";
    }
}
