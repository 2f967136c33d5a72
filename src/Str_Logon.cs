namespace RenroRex
{
    /// <summary>
    /// Declared in TempData; nothing uses it.
    /// </summary>
    public class Str_Logon
    {
    }
}
