using UnityEngine;

public class RiverController : MonoBehaviour
{
    public Sprite BG1, BG2;
    public SpriteRenderer BG1Ren, BG2Ren;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the camera in x only; y is kept and z becomes 0.
        transform.position = new Vector3( GameManager.Instance.MainCamera.transform.position.x, transform.position.y);
    }

    public void UpdateSprite(){
        // Zone 1 uses BG1 on both renderers; every other zone uses BG2.
        if(PrefData.CurrentZone == 1){
            BG1Ren.sprite = BG1;
            BG2Ren.sprite = BG1;
        }
        else{
            BG1Ren.sprite = BG2;
            BG2Ren.sprite = BG2;
        }
    }
}
