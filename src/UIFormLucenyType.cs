namespace RenroRex
{
    /// <summary>
    /// 指示UIForm的透明度属性
    /// </summary>
    public enum UIFormLucenyType
    {
        /// <summary>
        /// 完全透明，不能穿透
        /// </summary>
        Lucecy,
        /// <summary>
        /// 半透明，不能穿透
        /// </summary>
        HalfLucecy,
        /// <summary>
        /// 低透明，能穿透
        /// </summary>
        Pentrate,
        /// <summary>
        /// 半透明，能穿透
        /// </summary>
        HalfPentrate,
    }
}
