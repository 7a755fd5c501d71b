/*
 * Moves the object directly by the Horizontal and Vertical input axes at speed units per second,
 * and adds an upward force to its Rigidbody2D when Up Arrow is pressed.
 */
using UnityEngine;

public class TestTarget : MonoBehaviour {
    private Rigidbody2D rigid;
    [SerializeField] private float force = 200f;
    [SerializeField] private float speed = 5f;

	// Use this for initialization
	void Start () {
        rigid = GetComponent<Rigidbody2D>();
	}

	// Update is called once per frame
	void Update () {
        transform.Translate(new Vector2(Input.GetAxis("Horizontal") * speed * Time.deltaTime, Input.GetAxis("Vertical") * speed * Time.deltaTime));
        if (Input.GetKeyDown(KeyCode.UpArrow)) rigid.AddForce(Vector2.up * force);
	}
}
