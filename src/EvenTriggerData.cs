using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class EvenTriggerData : MonoBehaviour
    {
        /// <summary>
        /// Event lists grouped by an integer key.
        /// </summary>
        public Dictionary<int, List<EvenData>> Dic_EvenTrigger = new Dictionary<int, List<EvenData>>();
    }
}
