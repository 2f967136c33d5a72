using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Pages of a Scrollbar: page p of n sits at value p/(n-1), n being the scrollbar's numberOfSteps.
    /// </summary>
    public class UISliderControl : MonoBehaviour
    {
        private Scrollbar _Scrollbar;

        public void IniSelet(int page)
        {
            if (_Scrollbar == null)
            {
                _Scrollbar = GetComponent<Scrollbar>();
            }
            _Scrollbar.value = (float)page / (_Scrollbar.numberOfSteps - 1);
        }

        public void OnButtonClick(int page)
        {
            IniSelet(page);
        }
    }
}
