namespace RenroRex
{
    /// <summary>
    /// 游戏临时数据
    /// </summary>
    public class TempData
    {
        /// <summary>
        /// 登陆界面临时数据
        /// </summary>
        public Str_Logon str_Logon;
        /// <summary>
        /// 大厅界面临时数据
        /// </summary>
        public Str_MainCity str_MainCity;
        /// <summary>
        /// 迷宫界面临时数据
        /// </summary>
        public Str_Maze str_Maze;
        /// <summary>
        /// 战斗界面临时数据
        /// </summary>
        public Battle Battle = new Battle();
        /// <summary>
        /// Only Battle is created when the object is built. The other three fields keep their
        /// default values until assigned.
        /// </summary>
        public TempData()
        {
        }
    }
}
