/*
 * Read-only pair of a string key and an untyped payload, sent as a message argument, for example
 * ("UpDataTime", 0) from GameTime.
 */
namespace RenroRex
{
    public class EvenK_V
    {
        private string _Key;
        private object _Values;

        public string Key
        {
            get
            {
                return _Key;
            }
        }
        public object Values
        {
            get
            {
                return _Values;
            }
        }
        public EvenK_V(string key, object values)
        {
            this._Key = key;
            this._Values = values;
        }
    }
}
