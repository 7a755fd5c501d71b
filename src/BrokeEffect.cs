/*
 * Breaks an object into four pieces. DoAction switches each piece's Rigidbody2D to Dynamic and
 * gives it its own impulse. After 0.5 s it fades every piece's sprite to transparent over 1.5 s,
 * and it recycles the object 1.8 s after that. Barrel spawns it and calls DoAction each time it
 * breaks.
 */
using DG.Tweening;
using UnityEngine;

public class BrokeEffect : MonoBehaviour
{
    [SerializeField]
    Rigidbody2D _piece1;
    [SerializeField]
    Rigidbody2D _piece2;
    [SerializeField]
    Rigidbody2D _piece3;
    [SerializeField]
    Rigidbody2D _piece4;

    public Vector2 Force1;
    public Vector2 Force2;
    public Vector2 Force3;
    public Vector2 Force4;

	// Use this for initialization
	void Start () {
		
	}

    public void DoAction()
    {
        _piece1.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        _piece1.AddForce(Force1, ForceMode2D.Impulse);

        _piece2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        _piece2.AddForce(Force2, ForceMode2D.Impulse);

        _piece3.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        _piece3.AddForce(Force3, ForceMode2D.Impulse);
  
        _piece4.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        _piece4.AddForce(Force4, ForceMode2D.Impulse);

        // If the x scale is already 1, this tween changes nothing visible and serves only as a 0.5
        // second delay.
        transform.DOScaleX(1, 0.5f).OnComplete(() =>
        {
            _piece1.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            _piece2.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            _piece3.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            _piece4.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);

            // 1.8 s leaves 0.3 s after the fades end. Invoke looks up DestroyMe by name, so
            // renaming that method stops the recycling.
            Invoke("DestroyMe", 1.8f);
        });
    }

    public void DestroyMe()
    {
        gameObject.Recycle();
    }
}
