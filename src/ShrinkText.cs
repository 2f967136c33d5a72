using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// A Text that fits its content.
    /// </summary>
    public class ShrinkText : Text
    {
    }
}
