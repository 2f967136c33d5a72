namespace RenroRex
{
    /// <summary>
    /// Scene build indexes, named after each scene's form (see Scene.cs).
    /// </summary>
    public static class EnumSceneType
    {
        public const int UIMainCity = 2;
        public const int UIMaze = 3;
    }
}
