using UnityEngine;

public class ScrollingObject : MonoBehaviour
{
    Rigidbody2D rb2d;
    public float scrollSpeed = 2;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set every frame, so the object stops only while the state is GameOver.
        if (GameManager.Instance.gameState == GameState.GameOver)
        {
            rb2d.velocity = Vector2.zero;
        }
        else
        {
            rb2d.velocity = new Vector2(scrollSpeed, 0);
        }
    }
}
