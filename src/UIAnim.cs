/*
 * Shows a pooled Text for a timed span, then returns it to the object pool. IniTextShow sets an
 * optional delay and hides the text until it passes; OnEnable restarts the clock on each reuse.
 * With delay 0.5 and ShowTime 1, the text appears at 0.5 s and is despawned at 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;
using static RenroRex.Game;

namespace RenroRex
{
    public class UIAnim : MonoBehaviour
    {
        public float ShowTime;
        private Text ShowText;
        private float Delay;
    private float LastTime;
    private bool NeedTextDelay;
    public void IniTextShow(float delay)
    {
        Delay = delay;
        ShowText = GetComponent<Text>();
        if (Delay>0)
        {
            ShowText.enabled = false;
            NeedTextDelay = true;
        }
        else
        {
            ShowText.enabled=true;
            NeedTextDelay = false;
        }
    }
    private void OnEnable()
    {
        LastTime = 0;
    }
    void LateUpdate()
        {
        LastTime += Time.deltaTime;
        if (NeedTextDelay)
        {
            if (LastTime>=Delay)
            {
                NeedTextDelay = false;
                ShowText.enabled = true;
            }
        }
            if (LastTime >= (ShowTime+Delay))
            {
                C_ObjectPool.DeSpawn(transform, true);
            }
        }
    }
}
