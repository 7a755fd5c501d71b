/*
 * Shifts each background horizontally in proportion to how far the main camera moved since the
 * previous frame, with a per-layer scale taken from depth.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour
{
    public Transform[] backgrounds;

    public float[] parallaxScales;

    public float smoothing = 1f;

    private Transform cam;

    private Vector3 previousCamPos;

    private void Awake(){
        cam = Camera.main.transform;
    }

    private void Start(){
        previousCamPos = cam.position;

        // Any inspector-set scales are replaced by the negated z. At z = -5 the scale is 5, so a
        // camera move of +1 gives a shift of -5.
        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++){
            parallaxScales[i] = backgrounds[i].position.z*-1;
        }
    }

    private void Update(){
        for (int i = 0; i < backgrounds.Length; i++){
            float parallax = (previousCamPos.x - cam.position.x) * parallaxScales[i];
            float backgroundTargetPosX = backgrounds[i].position.x + parallax;

            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z);

            // The lerp covers only part of the target shift each frame, and the rest is dropped
            // because previousCamPos is updated every frame.
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, backgroundTargetPos, smoothing*Time.deltaTime);
        }

        previousCamPos = cam.position;
    }
}
