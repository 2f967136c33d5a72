/*
 * Drives a health bar placed under an entity whose parent carries EntityUnderFireData. IniChange
 * must run first. It caches that data and colours the bar by camp. In mode 0 it also raises and
 * tilts the bars and draws tick marks, then refreshes. UpdateHp maps current HP and shield onto
 * the two sliders and can be called again whenever HP changes. Mode 0 shows ticks and keeps the
 * bar tilted every frame; any other mode hides the ticks and prints the maximum HP as text.
 */
using static RenroRex.Game;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// 血条显示
    /// </summary>
    public class HpBarItem : BaseUIItem
    {
        public Slider HpBarSlider;
        public Slider ShieldBarSlider;
        public Transform TilePanle;
        public Text HpVal;
        /// <summary>
        /// Set only in IniChange, so that call must come before UpdateHp or UPdataTile.
        /// </summary>
        private EntityUnderFireData UnderFireData;

        //模式。0是地牢模式，1是世界模式
        private int mod;
        void LateUpdate()
        {
            if (mod == 0)
            {
                // Runs every frame after movement, so from the first frame on it replaces the (45,
                // -15, 0) rotation that IniChange sets.
                transform.rotation = Quaternion.Euler(45, 0f, 0f);
            }
        }
        public void UpdateHp()
        {
            HpBarSlider.gameObject.SetActive(true);
            if (mod == 0)
            {
                TilePanle.gameObject.SetActive(true);
            }
            else
            {
                TilePanle.gameObject.SetActive(false);
                // Shows HpMax in "F2" format, not the current HP.
                HpVal.text = Function_World.ShowDoubleVal(UnderFireData.HpMax, true, "F2");
            }
            // The fill is Hp over HpMax, so 250 of 1000 fills a quarter of the bar.
            HpBarSlider.value = (float)(UnderFireData.Hp / UnderFireData.HpMax);
            if (UnderFireData.Shield > 0 )
            {
                ShieldBarSlider.gameObject.SetActive(true);
                // Shield is also measured against HpMax, so a shield of 500 on 1000 max HP shows
                // half a bar; a shield of zero or less hides the bar.
                ShieldBarSlider.value = (float)(UnderFireData.Shield / UnderFireData.HpMax);
            }
            else
            {
                ShieldBarSlider.gameObject.SetActive(false);
            }


        }
        //Carp 阵营,size
        public void IniChange(int Carp, int size, int _mod)
        {
            UnderFireData = transform.parent.GetComponent<EntityUnderFireData>();
            mod = _mod;
            if (mod == 0)
            {
                transform.rotation = Quaternion.Euler(45, -15f, 0f);

                // A size of 0 falls back to 1.5; otherwise the bars sit at (0, size, -size), so
                // size 3 places them at (0, 3, -3).
                float LocalPosY = 1.5f;
                if (size != 0)
                    LocalPosY = size;

                HpBarSlider.transform.localPosition = new Vector3(0, LocalPosY, -LocalPosY);
                ShieldBarSlider.transform.localPosition = new Vector3(0, LocalPosY, -LocalPosY);
                TilePanle.transform.localPosition = new Vector3(0, LocalPosY, -LocalPosY);
            }

            if (Carp == 1)
            {
                // Camp 1 gets a green fill; every other camp value gets red.
                UnityHelps.FindTheChild(gameObject, "Fill Area").GetComponent<Image>().color = Color.green;
            }
            else
            {
                UnityHelps.FindTheChild(gameObject, "Fill Area").GetComponent<Image>().color = Color.red;
            }


            if (mod == 0)
            {
                // Ticks are built only in mode 0, the only mode in which the tick panel is shown.
                UPdataTile();
            }
            UpdateHp();
        }
        private void UPdataTile()
        {
            double HpMax = UnderFireData.HpMax;
            // Above 100000 max HP no ticks are drawn, and any ticks already there are left in
            // place.
            if (HpMax > 100000)
            {
                return;
            }
            for (int i = 0; i < TilePanle.transform.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays fixed during
                // this loop and every old tick is removed.
                Destroy(TilePanle.transform.GetChild(i).gameObject);
            }
            int tickCount;
            // One tick per 100 HP up to 1000 max HP and one per 1000 above that: 450 gives 4, 1000
            // gives 10, 5000 gives 5, and anything under 100 gives none.
            tickCount = (int)(HpMax / 100);
            if(HpMax>1000)
            {
                tickCount = (int)(HpMax / 1000);
            }
            if (tickCount >= 1)
            {
                for (int i = 1; i <= tickCount; i++)
                {
                    Transform tileObj = C_ObjectPool.SpawnObjByName("12_HPbar/Tile", TilePanle, Vector3.zero);
                    tileObj.localScale = Vector3.one;
                    tileObj.eulerAngles = new Vector3(45, -15f, 0f);
                    if (HpMax > 1000)
                    {
                        // Ticks in the 1000-HP spacing are white; 100-HP ticks keep the prefab's
                        // colour.
                        tileObj.GetComponent<Image>().color = Color.white;
                        // x is the tick's HP over max HP, times 90, minus 45, so ticks spread from
                        // -45 to 45: with 5000 max HP the first tick lands at 18 - 45 = -27 and
                        // the fifth at 45.
                        tileObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(i * 1000f / HpMax * (0.5f * 180) - (0.5f * 90)), 1.5f, 0);
                    }
                    else
                    {
                        // Same formula with 100-HP steps: at 450 max HP the first tick sits at 20
                        // - 45 = -25.
                        tileObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)(i * 100f / HpMax * (0.5f * 180) - (0.5f * 90)), 1.5f, 0);
                    }
                }
            }


        }

    }
}
