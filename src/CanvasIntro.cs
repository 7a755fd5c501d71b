/*
 * Plays an intro by fading in a list of images one at a time on a timer. After the last image it
 * goes to the tutorial if it has not been played, otherwise to the home scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CanvasIntro : MonoBehaviour
{
    [SerializeField] Image[] images;

    [SerializeField] float _clickDelayTime = 3f;
    [SerializeField] float _AppearingImageTime = 5f;
    [SerializeField] float _imageAnimationTime = 0.2f;

    [SerializeField] bool _canClick = true;

    private int _currentStep = 0;

    private float _clickCoolDownTimer;
    private float _showImageCoolDownTimer;

    bool showImageDone = false;

    void Awake() {
        foreach (Image i in images) {
            // A zero-duration fade hides every image at once so each can fade in later.
            i.DOFade(0f, 0f);
        }
    }

    void Start()
    {
        _clickCoolDownTimer = _clickDelayTime;

        // Replaces the serialized value, so images follow each other every 2 seconds.
        _AppearingImageTime = 2f;
        showImageDone = false;
    }
     
    void Update()
    {
        if (showImageDone) return;
        // The show timer starts at 0, so the first image appears on the first Update.
        _showImageCoolDownTimer -= Time.deltaTime;
        if (_showImageCoolDownTimer <= 0f)
        {
            ShowImages(_currentStep);
        }

        if (!_canClick)
        {
            _clickCoolDownTimer -= Time.deltaTime;
            if( _clickCoolDownTimer <= 0f)
            {
                _canClick = true;

                _clickCoolDownTimer = _clickDelayTime;
            }
        }
    }

    void OnMouseDown()
    {
        if (!_canClick) return;

        _canClick = false;
    }

    void ResetImageTime()
    {
        _showImageCoolDownTimer = _AppearingImageTime;
    }

    void ShowImages(int index)
    {
        if(index >= images.Length)
        {
            // Stops Update from calling ShowImages again, so the scene change runs once.
            showImageDone = true;
            if (!PrefData.PlayedTutorial)
                GotoTutorial();
            else GotoHomeScene();
            return;
        }
            ResetImageTime();

        images[index].DOFade(1f, _imageAnimationTime);

        _currentStep++;
    }

    void GotoTutorial()
    {
        Global.Instance.GoGameScene(GameMode.Tutorial);

        Destroy(gameObject, .1f);
    }

    void GotoHomeScene()
    {
        // Only the home path marks the tutorial as played; the tutorial path leaves it unset.
        PrefData.PlayedTutorial = true;
        Global.Instance.GoHomeScene();

        Destroy(gameObject, .1f);
    }
}
