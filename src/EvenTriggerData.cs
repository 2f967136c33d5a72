/*
 * On Awake, subscribes to BattleEven messages and files each EvenData in a list keyed by its
 * _Type, creating the list on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class EvenTriggerData : MonoBehaviour
    {
        public Dictionary<int, List<EvenData>> Dic_EvenTrigger = new Dictionary<int, List<EvenData>>();

        private void Awake()
        {
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.BattleEven, p =>
            {
                // The payload is cast to EvenData, so a BattleEven message carrying another type
                // throws here.
                EvenData even = (EvenData)p.Values;
                if (!Dic_EvenTrigger.ContainsKey(even._Type))
                {
                    Dic_EvenTrigger.Add(even._Type, new List<EvenData>());
                }
                Dic_EvenTrigger[even._Type].Add(even);
            });
        }
    }
}
