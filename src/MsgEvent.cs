using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// 消息中心: handlers by key, called at once and in the order they were added.
    /// </summary>
    public class MsgEvent
    {
        public delegate void MsgHandler(EvenK_V kv);

        private Dictionary<EnumEvenKey, List<MsgHandler>> _Listeners = new Dictionary<EnumEvenKey, List<MsgHandler>>();

        public void AddMsgListener(EnumEvenKey key, MsgHandler handler)
        {
            if (!_Listeners.ContainsKey(key))
            {
                _Listeners.Add(key, new List<MsgHandler>());
            }
            _Listeners[key].Add(handler);
        }

        public void SendMessage(EnumEvenKey key, EvenK_V kv)
        {
            if (!_Listeners.ContainsKey(key))
            {
                return;
            }
            // A copy, so a handler may add listeners while this runs.
            foreach (MsgHandler handler in _Listeners[key].ToArray())
            {
                handler(kv);
            }
        }

        public void RemoveAllMsgListener()
        {
            _Listeners.Clear();
        }
    }
}
