/*
 * Shows a world-space tip at a given position with a localized name and text looked up by id,
 * holds it at a 45-degree tilt every frame, and destroys it after time seconds, three by default.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class TipDialogueItem : BaseUIItem
    {

        public ShrinkText M_name;

        public ShrinkText M_das;

        void LateUpdate()
        {
            transform.rotation = Quaternion.Euler(45, 0f, 0f);
        }
        public void IniChange(Vector3 pos, int nameId, int dasId, float time = 3f)
        {
            transform.position = pos;
            Game.C_Localization.BulitText(M_name, nameId);
            Game.C_Localization.BulitText(M_das, dasId);
            Destroy(gameObject, time);
        }


    }
}
