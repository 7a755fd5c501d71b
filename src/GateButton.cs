/*
 * Pulses its scale, and while a player exists and the game is in the Playing state, sends the
 * player to the parent LevelGate when a mouse press or tap lands inside its collider.
 */
using DG.Tweening;
using UnityEngine;

public class GateButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.DOScale(1.2f, 0.3f).SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {


        if (PlayerController.Instance == null
            || GameManager.Instance.gameState != GameState.Playing)
            return;

        if (!Input.GetMouseButtonDown(0))
            return;
        // Casting to Vector2 drops the depth from the camera, so OverlapPoint tests only the 2D
        // plane.
        var tap = (Vector2)UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (GetComponent<Collider2D>().OverlapPoint(tap))
        {
            PlayerController.Instance.GoGate(transform.parent.GetComponent<LevelGate>());
        }
    }
}
