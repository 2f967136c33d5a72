using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
public class DotweenUIAlpha : MonoBehaviour
{
    public float iniAlpha;
    public float toAlpha;   

    public float duration;

    public Ease Scaletype;

    public bool loop;
    private Color iniColor;

    private void Awake()
    {
        iniColor = GetComponent<Image>().color;
    }
    /// <summary>
    /// The colour is read once in Awake. Each enable resets alpha to iniAlpha and starts a new
    /// fade; with loop it fades back and forth until disabled.
    /// </summary>
    private void OnEnable()
    {
        iniColor.a = iniAlpha;
        GetComponent<Image>().color = iniColor;
        var tween = GetComponent<Image>().DOFade(toAlpha, duration).SetEase(Scaletype);
        if (loop)
        {
            tween.SetLoops(-1, LoopType.Yoyo);
        }
    }
    private void OnDisable()
    {
        DOTween.Kill(GetComponent<Image>());
    }
}
}
