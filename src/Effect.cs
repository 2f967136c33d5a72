namespace RenroRex
{
    /// <summary>
    /// Declared in Game (C_Effect); nothing uses it.
    /// </summary>
    public class Effect
    {
    }
}
