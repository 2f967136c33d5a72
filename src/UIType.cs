namespace RenroRex
{
    /// <summary>
    /// UI窗体类型: where a form goes, how it shows, and its mask.
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucecy;
    }
}
