/*
 * On each enable, resets the scale to formScale and eases it to one; delays of 0.01 s or less are
 * skipped, and loops restart endlessly. Disabling kills the tween, so re-enabling never stacks
 * tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
public class DotweenUIScale :MonoBehaviour
{
    public Vector3 formScale;
    public float duration;
    public float delay;
    public bool loops;
    public Ease Scaletype;

    private void OnEnable()
    {
        GetComponent<RectTransform>().localScale = formScale;
       var tween = GetComponent<RectTransform>().DOScale(Vector3.one, duration).SetEase(Scaletype);
        if (delay>0.01)
        {
            tween.SetDelay(delay);
        }
        if (loops)
        {
            tween.SetLoops(-1);
        }
    }
    private void OnDisable()
    {
        DOTween.Kill(GetComponent<RectTransform>());
    }
}
}
