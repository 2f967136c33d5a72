namespace RenroRex
{
    /// <summary>
    /// Declared in Game (C_Entity); nothing uses it.
    /// </summary>
    public class Entity
    {
    }
}
