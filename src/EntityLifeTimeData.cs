/*
 * Seconds left before A1_LifeTimeSystem marks the entity Dead; lowered on each unpaused frame.
 */
using UnityEngine;
namespace RenroRex
{
    public class EntityLifeTimeData : MonoBehaviour
    {
        public float LifeTime;
    }
}
