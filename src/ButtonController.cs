using UnityEngine;

/// <summary>
/// The on-screen controls of a run. A tap on left or right sets the hero running that way, and a tap
/// on the way he already runs stops him; jump jumps (once more in the air), attack 1 and attack 2
/// swing the first and second sword, pause pauses the run.
/// </summary>
public class ButtonController : MonoBehaviour
{
    [SerializeField] private ButtonBase btnLeft;
    [SerializeField] private ButtonBase btnRight;
    [SerializeField] private ButtonBase btnJump;
    [SerializeField] private ButtonBase btnAttack1;
    [SerializeField] private ButtonBase btnAttack2;
    [SerializeField] private ButtonBase btnPause;

    private void Awake()
    {
        btnLeft.onClick.AddListener(() => OnMoveClicked(-1));
        btnRight.onClick.AddListener(() => OnMoveClicked(1));
        btnJump.onClick.AddListener(OnJumpClicked);
        btnAttack1.onClick.AddListener(() => OnAttackClicked(1));
        btnAttack2.onClick.AddListener(() => OnAttackClicked(2));
        btnPause.onClick.AddListener(OnPauseClicked);
    }

    /// <summary>
    /// Shows every control; the second attack only works with a second sword that is owned.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        SetControlsActive(true);
        btnPause.gameObject.SetActive(true);
        var player = PlayerController.Instance;
        btnAttack2.SetState(player && player.HasSword(2));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the moves and attacks and keeps the rest.
    /// </summary>
    public void HideControls()
    {
        SetControlsActive(false);
    }

    private void SetControlsActive(bool active)
    {
        btnLeft.gameObject.SetActive(active);
        btnRight.gameObject.SetActive(active);
        btnJump.gameObject.SetActive(active);
        btnAttack1.gameObject.SetActive(active);
        btnAttack2.gameObject.SetActive(active);
    }

    private static bool CanControl => GameManager.Instance.gameState == GameState.Playing &&
                                      PlayerController.Instance && !PlayerController.Instance.IsDead;

    private void OnMoveClicked(int direction)
    {
        if (!CanControl)
        {
            return;
        }
        var player = PlayerController.Instance;
        player.SetMove(player.MoveDirection == direction ? 0 : direction);
    }

    private void OnJumpClicked()
    {
        if (CanControl)
        {
            PlayerController.Instance.Jump();
        }
    }

    private void OnAttackClicked(int slot)
    {
        if (CanControl)
        {
            PlayerController.Instance.Attack(slot);
        }
    }

    private void OnPauseClicked()
    {
        GameManager.Instance.Pause();
    }
}
