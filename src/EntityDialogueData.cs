/*
 * When dialogue targeting is on, A4_TargetSystem only accepts candidates that carry this
 * component.
 */
using UnityEngine;

namespace RenroRex
{
    public class EntityDialogueData : MonoBehaviour
    {
        public int DialogueId;
        public EntityBaseData target;
        public bool Finish;
        public int TipName;
        public int TipDas;
    }
}
