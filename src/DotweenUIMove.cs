/*
 * On each enable, places the element at IniPos and tweens its anchored position to toPos, with y
 * read as a fraction of the UI height: y 0.5 with height 1920 gives 960. Disabling kills the
 * tween.
 */
using DG.Tweening;
using UnityEngine;

namespace RenroRex
{
public class DotweenUIMove : MonoBehaviour
{
    public Vector2 IniPos;
    public Vector2 toPos;
    public float duration;
    public bool loops;

    private void OnEnable()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(IniPos.x, IniPos.y * Game.C_UI.UI_Height) ;


        var tween = GetComponent<RectTransform>().DOAnchorPos(new Vector2(toPos.x, toPos.y * Game.C_UI.UI_Height) , duration, false);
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
