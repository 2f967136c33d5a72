/*
 * A single public Speed value attached to a unit's GameObject.
 */
using UnityEngine;

namespace RenroRex
{
    public class EntityRotationData : MonoBehaviour
    {
        public float Speed;
    }
}
