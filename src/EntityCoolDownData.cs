/*
 * Stores a current and a maximum cooldown value as floats.
 */
using UnityEngine;

namespace RenroRex
{
    //漆郔晡俋
    public class EntityCoolDownData : MonoBehaviour
    {
        public float M_CoolDownVal;
        public float M_CoolDownMax;
    }
}
