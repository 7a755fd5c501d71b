/*
 * At start, clones its own object without this script as a child placed one sprite width to the
 * right. Each physics step it moves by -speed times the target's horizontal velocity. When the
 * offset from the start passes one width, it jumps back by one width so the pair appears to scroll
 * without end.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ScrollBackground : MonoBehaviour
{
    public Rigidbody2D target;
    public float speed;
    float initPos;

    // Start is called before the first frame update
    void Start()
    {
        initPos = transform.localPosition.x;
        GameObject go = Object.Instantiate(this.gameObject);
        Destroy(go.GetComponent<ScrollBackground>());
        go.transform.SetParent(this.transform);
        go.transform.localPosition = new Vector3(getWidth(), 0, 0);

    }

    void FixedUpdate()
    {
        // Target velocity; the speed field acts as a multiplier.
        float targetSpeed = target.velocity.x;
        // bac ben phai
        transform.Translate(new Vector3(-speed * targetSpeed, 0, 0) * Time.deltaTime);
        float width = getWidth();
        if (targetSpeed > 0)
        {
            // With width 10 and initPos 0, moving right to x = -10.5 gives an offset of 10.5, so
            // it shifts +10 to -0.5.
            if (initPos - transform.localPosition.x > width)
            {
                transform.Translate(new Vector3(width, 0, 0));
            }
        }
        else
        {
            // When the target is still or moving left, passing right of the start position shifts
            // it one width back.
            if (initPos - transform.localPosition.x < 0)
            {
                transform.Translate(new Vector3(-width, 0, 0));
            }
        }
    }

    float getWidth()
    {
        return GetComponent<SpriteRenderer>().bounds.size.x;
    }
}
