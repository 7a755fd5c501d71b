/*
 * Bobs the object up by _yPos and back without end, starting from its position at Start, with each
 * leg taking _time seconds under _easyType.
 */
using DG.Tweening;
using UnityEngine;

public class FinishGateAnimation : MonoBehaviour
{
    Vector3 _position;

    [SerializeField]
    float _yPos = 1;

    [SerializeField]
    float _time = 0.5f;

    [SerializeField]
    Ease _easyType = Ease.InOutQuint;
    void Start()
    {
        _position = transform.position;
        DoAnimation();
    }

    void DoAnimation()
    {
        // The target is an absolute position, so with _yPos 1 and a starting y of 4 the object
        // loops between 4 and 5.
        transform.DOMoveY(_yPos + _position.y, _time).SetLoops(-1, LoopType.Yoyo).SetEase(_easyType);
    }

}
