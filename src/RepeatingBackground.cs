/*
 * Loops a ground piece. Once its local x drops below minus its collider width, it jumps forward by
 * two widths; with width 10, x = -10.2 becomes 9.8.
 */
using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    private BoxCollider2D groundCollider;
    private float groundHorizontalLength;

    private void Awake()
    {
      groundCollider = GetComponent<BoxCollider2D>();
      groundHorizontalLength = groundCollider.size.x;
    }	

    private void Update()
    {
        if (transform.localPosition.x < -groundHorizontalLength)
        {
            RepositionBackground();
        }	
    }

    private void RepositionBackground()
    {
      Vector2 groundOffSet = new Vector2 (groundHorizontalLength * 2f, 0);
      transform.localPosition = (Vector2)transform.localPosition + groundOffSet;
        
    }
}
