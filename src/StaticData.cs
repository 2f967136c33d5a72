/*
 * Loads the game's tab-separated config tables from Unity Resources into one public Dictionary per
 * table, keyed by the integer in each row's first column. The constructor calls every loader in
 * turn. Each loader gets the table's lines from GetData, skips the first four lines, splits each
 * row on tabs, reads the cells in column order through a running index into a new record, and adds
 * that record to its dictionary. List cells are split again on '|'. A missing resource, a bad
 * number, a short row or a repeated Id throws out of the constructor. The loaders share only
 * CfgPath and GetData.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 游戏静态数据
    ///存放列表类型数据
    /// </summary>
    public class StaticData
    {
        /// <summary>
        /// Prefix joined directly to each table name, so it must end with '/'. Resources.Load reads
        /// it as a path under a Resources folder, with no file extension. For "Cfg_Area" the load
        /// path becomes "01_Config/CfgTable/Cfg_Area".
        /// </summary>
        string CfgPath = "01_Config/CfgTable/";
        #region 配置文件列表
        /// <summary>
        /// Each dictionary is created empty by its field initializer, which runs before the
        /// constructor body, so the loaders can Add to it at once. A table whose text has no more
        /// than four lines leaves its dictionary empty rather than failing.
        /// </summary>
        public Dictionary<int, Cfg_Achieve> DataCfg_Achieve = new Dictionary<int, Cfg_Achieve>();//Cfg_成就表
        public Dictionary<int, Cfg_Area> DataCfg_Area = new Dictionary<int, Cfg_Area>();//Cfg_地区表
        public Dictionary<int, Cfg_Artifact> DataCfg_Artifact = new Dictionary<int, Cfg_Artifact>();//Cfg_神器
        public Dictionary<int, Cfg_Attack_Damage> DataCfg_Attack_Damage = new Dictionary<int, Cfg_Attack_Damage>();//Cfg_攻击_伤害
        public Dictionary<int, Cfg_Attack_Summon> DataCfg_Attack_Summon = new Dictionary<int, Cfg_Attack_Summon>();//Cfg_攻击_召唤
        public Dictionary<int, Cfg_ChessData> DataCfg_ChessData = new Dictionary<int, Cfg_ChessData>();//Cfg_棋盘数据配置表
        public Dictionary<int, Cfg_Dialogue> DataCfg_Dialogue = new Dictionary<int, Cfg_Dialogue>();//Cfg_对话表
        public Dictionary<int, Cfg_Dialogue_Even> DataCfg_Dialogue_Even = new Dictionary<int, Cfg_Dialogue_Even>();//Cfg_对话_事件
        public Dictionary<int, Cfg_Drop> DataCfg_Drop = new Dictionary<int, Cfg_Drop>();//Cfg_掉落表
        public Dictionary<int, Cfg_Entity> DataCfg_Entity = new Dictionary<int, Cfg_Entity>();//Cfg_实体
        public Dictionary<int, Cfg_Hero> DataCfg_Hero = new Dictionary<int, Cfg_Hero>();//Cfg_英雄
        public Dictionary<int, Cfg_HeroSkill> DataCfg_HeroSkill = new Dictionary<int, Cfg_HeroSkill>();//Cfg_英雄技能
        public Dictionary<int, Cfg_Language> DataCfg_Language = new Dictionary<int, Cfg_Language>();//Cfg_语言表
        public Dictionary<int, Cfg_Level> DataCfg_Level = new Dictionary<int, Cfg_Level>();//Cfg_关卡表
        public Dictionary<int, Cfg_SeletFairy> DataCfg_SeletFairy = new Dictionary<int, Cfg_SeletFairy>();//Cfg_选择仙女表
        public Dictionary<int, Cfg_Setting> DataCfg_Setting = new Dictionary<int, Cfg_Setting>();//Cfg_设置
        public Dictionary<int, Cfg_Skill> DataCfg_Skill = new Dictionary<int, Cfg_Skill>();//Cfg_Skill 技能
        public Dictionary<int, Cfg_Weapon> DataCfg_Weapon = new Dictionary<int, Cfg_Weapon>();//Cfg_武器表
        public Dictionary<int, Cfg_Weapon_Ammo> DataCfg_Weapon_Ammo = new Dictionary<int, Cfg_Weapon_Ammo>();//Cfg_武器弹药
        public Dictionary<int, Cfg_Weapon_Target> DataCfg_Weapon_Target = new Dictionary<int, Cfg_Weapon_Target>();//Cfg_武器目标
        public Dictionary<int, Cfg_Weapon_Trigger> DataCfg_Weapon_Trigger = new Dictionary<int, Cfg_Weapon_Trigger>();//Cfg_武器触发
        public Dictionary<int, Cfg_World_Even> DataCfg_World_Even = new Dictionary<int, Cfg_World_Even>();//Cfg_世界事件
        #endregion
        #region 加载方法

        /// <summary>
        /// Fills every table during construction, so a StaticData instance exists only if all loads
        /// succeeded. If one loader throws, the tables after it are never read. No loader reads
        /// another table's dictionary, so the order of calls decides only which failure surfaces
        /// first. A reference from one table to another, such as an entity id, is not checked
        /// against the target dictionary here.
        /// </summary>
        public StaticData()
        {
            LoadCfg_Achieve();
            LoadCfg_Area();
            LoadCfg_Artifact();
            LoadCfg_Attack_Damage();
            LoadCfg_Attack_Summon();
            LoadCfg_ChessData();
            LoadCfg_Dialogue();
            LoadCfg_Dialogue_Even();
            LoadCfg_Drop();
            LoadCfg_Entity();
            LoadCfg_Hero();
            LoadCfg_HeroSkill();
            LoadCfg_Language();
            LoadCfg_Level();
            LoadCfg_SeletFairy();
            LoadCfg_Setting();
            LoadCfg_Skill();
            LoadCfg_Weapon();
            LoadCfg_Weapon_Ammo();
            LoadCfg_Weapon_Target();
            LoadCfg_Weapon_Trigger();
            LoadCfg_World_Even();
        }

        /// <summary>
        /// Returns the lines of the resource at CfgPath + name, with no extension, as
        /// Resources.Load expects. '\r' is dropped and a newline at the end adds no line.
        /// </summary>
        private string[] GetData(string name)
        {
            // Logs once per table before loading. When a later parse throws, the last of these log
            // lines names the table that was being read.
            Debug.Log("配置文件加载 =" + name);
            string path = CfgPath + name;
            // Resources.Load returns null rather than throwing when nothing is found at the path,
            // which is why the null check follows.
            TextAsset asset = Resources.Load<TextAsset>(path);
            // A missing table stops the loading with an error.
            if (asset==null)
            {
                throw new System.IO.FileNotFoundException("配置文件缺失 =" + path);
            }
            // Every carriage return is removed, including any inside a cell, and TrimEnd drops all
            // trailing newlines, not just one. Worked through, "h1\r\nh2\r\n\r\n" becomes
            // "h1\nh2\n\n", then "h1\nh2", then two lines. A blank line in the middle stays in the
            // array as an empty string. An empty asset yields one empty line, so a loader's loop
            // from index 4 runs zero times.
            return asset.ToString().Replace("\r", "").TrimEnd('\n').Split('\n');
        }

        /// <summary>
        /// 成就表
        /// </summary>
        void LoadCfg_Achieve()
        {
            string[] datas = GetData("Cfg_Achieve");
            // The first four lines (0 to 3) are header rows and are skipped. Every later line is
            // parsed, a blank one before the last included, and a cell that is not a number throws
            // FormatException.
            for (int i = 4; i < datas.Length; i++)
            {
                // Split keeps empty cells, so "5\t\t7" gives three cells with an empty middle one,
                // and that cell fails if its column is numeric. Columns beyond those read below
                // are ignored. A row with too few columns throws IndexOutOfRangeException.
                string[] data = datas[i].Split('\t');
                // j is the running column index. Each read uses data[j++], so a field's column
                // comes only from its position in this sequence, and inserting or removing a read
                // shifts every later field by one column.
                int j = 0;
                Cfg_Achieve d = new Cfg_Achieve();
                // Id is read from column 0 in every loader and becomes the dictionary key.
                d.Id = Int32.Parse(data[j++]);//id
                // Int32.Parse accepts surrounding spaces and a leading sign but no decimal point,
                // so "1.0" in an integer column throws FormatException.
                d.Icon = Int32.Parse(data[j++]);//图标
                d.Val = Int32.Parse(data[j++]);//达成条件
                d.CardAward = Int32.Parse(data[j++]);//奖励卡池
                d.Name = Int32.Parse(data[j++]);//名称
                d.Des = Int32.Parse(data[j++]);//描述
                // Dictionary.Add throws ArgumentException if the Id is already present, so every
                // Id within one table must be distinct. The same Id may appear in different
                // tables.
                DataCfg_Achieve.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 地区表
        /// </summary>
        void LoadCfg_Area()
        {
            string[] datas = GetData("Cfg_Area");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Area d = new Cfg_Area();
                d.Id = Int32.Parse(data[j++]);//id
                // Column 1 is read over without being stored. Name comes from column 2 and
                // AreaName from column 3, so every row still needs a cell in column 1, whatever it
                // holds.
                j++;
                d.Name = Int32.Parse(data[j++]);//地区
                // A text cell is kept exactly as written, spaces included. It cannot contain a
                // tab, which would split it into two cells and shift every later column.
                d.AreaName = (data[j++]);//地区名称
                d.Off_X = Int32.Parse(data[j++]);//偏移量X
                d.Off_Z = Int32.Parse(data[j++]);//偏移量Z
                d.AreaMap_X = Int32.Parse(data[j++]);//地区坐标X
                d.AreaMap_Z = Int32.Parse(data[j++]);//地区坐标Z
                // A list cell is split on '|' and each piece is parsed: "3|7|9" gives {3, 7, 9}
                // and "4" gives {4}. An empty cell gives one empty piece, which Int32.Parse
                // rejects, so an integer list column needs at least one number.
                d.AreaEntity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//地区实体标识
                d.Bg = (data[j++]);//地区背景文件
                // A text list, unlike an integer list, accepts an empty cell and yields a
                // one-element array holding an empty string. Tile_Shadow below behaves the same
                // way.
                d.Tile_Light = (data[j++]).Split('|');//TILE地区亮文件
                d.Tile_Shadow = (data[j++]).Split('|');//TILE地区影子文件
                // Wall follows the same rule as AreaEntity: at least one integer, with pieces
                // separated by '|' and no empty piece such as the one a trailing '|' would create.
                d.Wall = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//地区障碍线索
                d.Player_Count = Int32.Parse(data[j++]);//地区助手
                d.Unit = Int32.Parse(data[j++]);//地区单位
                DataCfg_Area.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 神器
        /// </summary>
        void LoadCfg_Artifact()
        {
            string[] datas = GetData("Cfg_Artifact");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Artifact d = new Cfg_Artifact();
                d.Id = Int32.Parse(data[j++]);//id
                d.Name = Int32.Parse(data[j++]);//名字
                d.Des = Int32.Parse(data[j++]);//描述
                d.MaxLevel = Int32.Parse(data[j++]);//最大等级
                // Floats use InvariantCulture, so "0.25" parses as 0.25 whatever the device
                // locale. Because the invariant group separator is ',', a cell written as "0,25"
                // is read as 25 instead of failing.
                d.UpAtt = float.Parse(data[j++], CultureInfo.InvariantCulture);//提升属性
                d.UpAtt2_Type = Int32.Parse(data[j++]);//提升属性二 BUFF类型
                d.UpAtt2_Vall = float.Parse(data[j++], CultureInfo.InvariantCulture);//提升属性二 数值
                d.Arg_1 = float.Parse(data[j++], CultureInfo.InvariantCulture);//系数1
                d.Arg_2 = float.Parse(data[j++], CultureInfo.InvariantCulture);//系数2
                d.Arg_3 = float.Parse(data[j++], CultureInfo.InvariantCulture);//系数3
                DataCfg_Artifact.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 攻击_伤害
        /// </summary>
        void LoadCfg_Attack_Damage()
        {
            string[] datas = GetData("Cfg_Attack_Damage");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Attack_Damage d = new Cfg_Attack_Damage();
                d.Id = Int32.Parse(data[j++]);//id
                // Here Name is kept as text, whereas tables such as Cfg_Achieve and Cfg_Artifact
                // parse their Name column as an integer.
                d.Name = (data[j++]);//名字
                d.Type = Int32.Parse(data[j++]);//伤害类型
                d.ShowDelay = Int32.Parse(data[j++]);//命中延迟
                d.ValType = Int32.Parse(data[j++]);//伤害数值
                d.Val = Int32.Parse(data[j++]);//伤害补正
                d.FlyType = Int32.Parse(data[j++]);//数字飘字 1_显示 2_不显示 3_双击
                d.CritFly = Int32.Parse(data[j++]);//暴击飘字0_关闭 1_打开
                // Crit, LifeSteal and Frozen are stored as read. Nothing here limits them to a
                // range, so a cell of 5 gives 5f.
                d.Crit = float.Parse(data[j++], CultureInfo.InvariantCulture);//暴击率
                d.LifeSteal = float.Parse(data[j++], CultureInfo.InvariantCulture);//吸血率
                d.Frozen = float.Parse(data[j++], CultureInfo.InvariantCulture);//冰冻
                DataCfg_Attack_Damage.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 攻击_召唤
        /// </summary>
        void LoadCfg_Attack_Summon()
        {
            string[] datas = GetData("Cfg_Attack_Summon");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Attack_Summon d = new Cfg_Attack_Summon();
                d.Id = Int32.Parse(data[j++]);//id
                d.Name = (data[j++]);//名称
                d.Type = Int32.Parse(data[j++]);//召唤类型
                d.Chill = Int32.Parse(data[j++]);//召唤初速度
                d.SummonRand = Int32.Parse(data[j++]);//召唤初速度随机
                d.SendType = Int32.Parse(data[j++]);//发射类型
                d.Multiple = Int32.Parse(data[j++]);//发射倍数
                // Offset is the only float in this row. Angle and AngleRand are integers, so a
                // value such as "12.5" in those columns throws.
                d.Offset = float.Parse(data[j++], CultureInfo.InvariantCulture);//发射偏移
                d.Angle = Int32.Parse(data[j++]);//发射弧度
                d.AngleRand = Int32.Parse(data[j++]);//发射弧度随机值
                DataCfg_Attack_Summon.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 棋盘数据配置表
        /// </summary>
        void LoadCfg_ChessData()
        {
            string[] datas = GetData("Cfg_ChessData");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_ChessData d = new Cfg_ChessData();
                // Column 0 holds the piece ID here, used as the key in the same way as the other
                // tables' Id.
                d.Id = Int32.Parse(data[j++]);//棋子ID
                d.Name = (data[j++]);//棋子名
                d.Prefab = (data[j++]);//棋子预制
                d.Move = Int32.Parse(data[j++]);//可否移动
                d.AddType = Int32.Parse(data[j++]);//刷新装备类型
                d.Save = Int32.Parse(data[j++]);//保留
                DataCfg_ChessData.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 对话
        /// </summary>
        void LoadCfg_Dialogue()
        {
            string[] datas = GetData("Cfg_Dialogue");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Dialogue d = new Cfg_Dialogue();
                d.Id = Int32.Parse(data[j++]);//对话ID
                d.Icon = Int32.Parse(data[j++]);//头像
                d.Jump = Int32.Parse(data[j++]);//跳过
                d.NextType = Int32.Parse(data[j++]);//下一步类型
                d.ShakeCamera = Int32.Parse(data[j++]);//震动摄像机
                d.Right = Int32.Parse(data[j++]);//掉落物发射时说话
                d.Name = Int32.Parse(data[j++]);//名
                d.Das = Int32.Parse(data[j++]);//说的话
                // Selet_Even must hold at least one integer: "0" gives {0}, while an empty cell
                // throws.
                d.Selet_Even = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//选中后执行事件
                DataCfg_Dialogue.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 对话_事件
        /// </summary>
        void LoadCfg_Dialogue_Even()
        {
            string[] datas = GetData("Cfg_Dialogue_Even");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Dialogue_Even d = new Cfg_Dialogue_Even();
                d.Id = Int32.Parse(data[j++]);//Id
                d.SeletDes = Int32.Parse(data[j++]);//选项描述
                // Cont and SeletType are split independently, so a row can give the two arrays
                // different lengths. Nothing here pairs their elements.
                d.Cont = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//对话
                d.SeletType = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//选择类型
                DataCfg_Dialogue_Even.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 掉落表
        /// </summary>
        void LoadCfg_Drop()
        {
            string[] datas = GetData("Cfg_Drop");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Drop d = new Cfg_Drop();
                d.Id = Int32.Parse(data[j++]);//Id
                d.Des = (data[j++]);//描述
                d.FixAward = Int32.Parse(data[j++]);//固定掉落
                // FixNum is a list even though FixAward is a single integer, and the number of
                // FixNum pieces is not compared with anything at load time.
                d.FixNum = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//固定掉落物品数量
                d.Type = Int32.Parse(data[j++]);//产出类型
                // Rand, Award_Type, Award_id and Num are four separate '|' lists read from
                // consecutive columns. For example, "50|30", "1|2", "10|20" and "1|5" give four
                // two-element arrays whose matching positions line up only if the table is written
                // that way, because their lengths are not compared here.
                d.Rand = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//产出几率
                d.Award_Type = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//产出类型
                d.Award_id = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//产出类型等级
                d.Num = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//产出数量
                DataCfg_Drop.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 实体
        /// </summary>
        void LoadCfg_Entity()
        {
            string[] datas = GetData("Cfg_Entity");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                // This table is the widest read here, with 37 columns, indices 0 through 36. A
                // column added or removed in the data file must be matched by a read at the same
                // position below.
                Cfg_Entity d = new Cfg_Entity();
                d.Id = Int32.Parse(data[j++]);//id
                d.Type = Int32.Parse(data[j++]);//类型
                d.Prefab = (data[j++]);//预制
                d.Class = Int32.Parse(data[j++]);//分类
                d.Size = float.Parse(data[j++], CultureInfo.InvariantCulture);//身体大小
                d.ViewRange = float.Parse(data[j++], CultureInfo.InvariantCulture);//视野范围
                d.ViewTime = float.Parse(data[j++], CultureInfo.InvariantCulture);//视野时间
                d.TypeRange = Int32.Parse(data[j++]);//范围类型
                d.RayX = float.Parse(data[j++], CultureInfo.InvariantCulture);//范围距离
                d.RayRange = float.Parse(data[j++], CultureInfo.InvariantCulture);//范围大小
                // SubEntity and DeadEntity each require at least one integer. A row meant to list
                // none still needs a number in the cell, for example 0.
                d.SubEntity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//后续实体
                d.DeadEntity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//死亡实体
                d.Sleep = Int32.Parse(data[j++]);//休眠
                d.MountMaster = Int32.Parse(data[j++]);//绑定主人
                d.DeadDrop = Int32.Parse(data[j++]);//死亡掉落
                // SleepWeapon is parsed as a float, unlike the integer flags around it, so both
                // "1" and "1.5" are accepted.
                d.SleepWeapon = float.Parse(data[j++], CultureInfo.InvariantCulture);//不休眠武器
                d.Redeem = Int32.Parse(data[j++]);//镇魂
                d.Divine = Int32.Parse(data[j++]);//神力
                d.Shield = Int32.Parse(data[j++]);//护盾
                d.NoShowHp = Int32.Parse(data[j++]);//不显示血量
                d.HP = Int32.Parse(data[j++]);//血量
                d.Dialogue = Int32.Parse(data[j++]);//对话
                d.TipName = Int32.Parse(data[j++]);//提示名称
                d.TipDas = Int32.Parse(data[j++]);//提示描述
                d.Life = float.Parse(data[j++], CultureInfo.InvariantCulture);//寿命
                d.RotSpeed = Int32.Parse(data[j++]);//转向速度
                d.JumpSpeed = Int32.Parse(data[j++]);//跳跃速度
                d.TrackSpeed = Int32.Parse(data[j++]);//追踪速度
                d.TrackStartTime = float.Parse(data[j++], CultureInfo.InvariantCulture);//追踪开始时间
                d.TrackTime = float.Parse(data[j++], CultureInfo.InvariantCulture);//追踪时间
                d.PathFind = Int32.Parse(data[j++]);//路径寻找
                d.TargetMove = Int32.Parse(data[j++]);//目标移动
                d.MoveType = Int32.Parse(data[j++]);//移动类型
                d.Speed = Int32.Parse(data[j++]);//速度
                d.Weapon_Trigger = Int32.Parse(data[j++]);//自身触发设定
                // Weapon_Skill is the only list in this table apart from SubEntity and DeadEntity,
                // and it follows the same rule of no empty cell or empty piece.
                d.Weapon_Skill = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//自身技能数组
                d.Weapon_Base = Int32.Parse(data[j++]);//基础武器
                DataCfg_Entity.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 英雄
        /// </summary>
        void LoadCfg_Hero()
        {
            string[] datas = GetData("Cfg_Hero");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Hero d = new Cfg_Hero();
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = Int32.Parse(data[j++]);//名字
                d.Des = Int32.Parse(data[j++]);//描述
                d.HeroClass = Int32.Parse(data[j++]);//英雄分类
                // The two initial values are read as double and their coefficients as float. For
                // example, "1200.5" keeps full double precision while "1.05" becomes the nearest
                // float.
                d.Damage_Val = double.Parse(data[j++], CultureInfo.InvariantCulture);//伤害初值
                d.Damage_Arg = float.Parse(data[j++], CultureInfo.InvariantCulture);//伤害系数
                d.Cost_Val = double.Parse(data[j++], CultureInfo.InvariantCulture);//冷却初值
                d.Cost_Arg = float.Parse(data[j++], CultureInfo.InvariantCulture);//冷却系数
                // Icon, HeroSkill and Enity are three independent lists. Their lengths are
                // whatever the cells hold, from one element upward.
                d.Icon = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//头像
                d.HeroSkill = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//英雄技能
                d.Enity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//英雄实体
                DataCfg_Hero.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 英雄技能
        /// </summary>
        void LoadCfg_HeroSkill()
        {
            string[] datas = GetData("Cfg_HeroSkill");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_HeroSkill d = new Cfg_HeroSkill();
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = Int32.Parse(data[j++]);//名称
                d.Des = Int32.Parse(data[j++]);//描述
                d.Icon = Int32.Parse(data[j++]);//图标
                d.SkillType = Int32.Parse(data[j++]);//技能类型
                d.EffectArg = Int32.Parse(data[j++]);//效果系数
                // ArgVal is a double parsed with InvariantCulture, while EffectArg on the line
                // before is an integer and rejects a decimal point.
                d.ArgVal = double.Parse(data[j++], CultureInfo.InvariantCulture);//效果内容
                d.learnLevel = Int32.Parse(data[j++]);//解锁等级
                DataCfg_HeroSkill.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 语言表
        /// </summary>
        void LoadCfg_Language()
        {
            // The column order is fixed: id, then nine language columns.
            string[] datas = GetData("Cfg_Language");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Language d = new Cfg_Language();
                // The language cells are raw text: an empty cell gives an empty string rather than
                // an error, and any '|' in them stays as text.
                d.Id = Int32.Parse(data[j++]);//标识
                d.English = (data[j++]);//英文
                d.Chinese = (data[j++]);//中文简体
                d.ChineseTraditional = (data[j++]);//中文繁体
                d.German = (data[j++]);//德文
                d.French = (data[j++]);//法文
                d.Spanish = (data[j++]);//西班牙文
                d.Korean = (data[j++]);//韩文
                d.Russian = (data[j++]);//俄文
                d.Japanese = (data[j++]);//日文
                DataCfg_Language.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 关卡表
        /// </summary>
        void LoadCfg_Level()
        {
            string[] datas = GetData("Cfg_Level");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Level d = new Cfg_Level();
                d.Id = Int32.Parse(data[j++]);//Id
                // MonterEntity and BossEntity each need at least one integer, so a level with no
                // bosses still needs a numeric entry in that column.
                d.MonterEntity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//怪物实体集合
                d.BossEntity = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//BOSS实体集合
                d.MonterMax = Int32.Parse(data[j++]);//最大存在怪物数
                d.Story = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//关卡剧情对话
                // Maps is a text list, so an empty cell is allowed and gives one empty string.
                d.Maps = (data[j++]).Split('|');//关卡暗示
                DataCfg_Level.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 选择仙女表
        /// </summary>
        void LoadCfg_SeletFairy()
        {
            string[] datas = GetData("Cfg_SeletFairy");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_SeletFairy d = new Cfg_SeletFairy();
                d.Id = Int32.Parse(data[j++]);//id
                d.Das = Int32.Parse(data[j++]);//描述
                d.Icon = Int32.Parse(data[j++]);//图标
                d.Ads = Int32.Parse(data[j++]);//广告
                d.GameNum = Int32.Parse(data[j++]);//游戏币数值
                d.WorldNum = Int32.Parse(data[j++]);//世界币数值
                d.Level = Int32.Parse(data[j++]);//难度
                d.WorldEvenId = Int32.Parse(data[j++]);//世界事件Id
                DataCfg_SeletFairy.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        void LoadCfg_Setting()
        {
            string[] datas = GetData("Cfg_Setting");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Setting d = new Cfg_Setting();
                d.Id = Int32.Parse(data[j++]);//Id
                d.Val = Int32.Parse(data[j++]);//单值
                // Both the single value and the list are required on every row. An empty ValArray
                // cell throws, so a setting that uses only Val still needs a number such as 0 in
                // the list column.
                d.ValArray = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//列表值
                DataCfg_Setting.Add(d.Id, d);
            }
        }
        /// <summary>
        /// Skill 技能
        /// </summary>
        void LoadCfg_Skill()
        {
            string[] datas = GetData("Cfg_Skill");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Skill d = new Cfg_Skill();
                d.Id = Int32.Parse(data[j++]);//技能Id
                d.Name = Int32.Parse(data[j++]);//技能名称
                d.Des = Int32.Parse(data[j++]);//技能描述
                d.SkillType = Int32.Parse(data[j++]);//技能类型
                d.MaxLevel = Int32.Parse(data[j++]);//最大等级
                d.BuffBaseTime = Int32.Parse(data[j++]);//BUFF基础时间
                d.BuffLevelAddTime = Int32.Parse(data[j++]);//BUFF等级提高时长
                d.BuffAttAddTime = Int32.Parse(data[j++]);//BUFF属性增加时间
                d.BuffAttType = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//BUFF属性类型
                // BuffAttVal is the only list parsed as floats. "0.1|0.25" gives {0.1f, 0.25f},
                // and it is split separately from BuffAttType, so the two lengths are not tied
                // together.
                d.BuffAttVal = Array.ConvertAll(data[j++].Split('|'), s => float.Parse(s, CultureInfo.InvariantCulture));//BUFF属性数值
                d.UesType = Int32.Parse(data[j++]);//使用消耗类型
                d.UesVal = Int32.Parse(data[j++]);//使用消耗数值
                d.UesAttVal = Int32.Parse(data[j++]);//使用消耗属性值
                // CostType and CostVal are read as two separate lists. A row with "1|2" and "100"
                // loads with two types and one value.
                d.CostType = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//消耗货币类型
                d.CostVal = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//消耗货币数值
                DataCfg_Skill.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 武器表
        /// </summary>
        void LoadCfg_Weapon()
        {
            string[] datas = GetData("Cfg_Weapon");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Weapon d = new Cfg_Weapon();
                // This table reads 24 columns. Every reference column below, such as
                // Attack_DamageId and Trigger, is only stored as an integer and is not looked up
                // in the other dictionaries here.
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = (data[j++]);//名字
                d.ShowEffect = Int32.Parse(data[j++]);//显示效果
                d.HitEffect = Int32.Parse(data[j++]);//受击特效
                d.Audio = Int32.Parse(data[j++]);//音频
                d.SkillIcon = Int32.Parse(data[j++]);//技能图标
                d.AnimType = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//动画类型
                // CoolDown is the only float in the row. NumNeed, Num and the flag columns after
                // it must be whole numbers.
                d.CoolDown = float.Parse(data[j++], CultureInfo.InvariantCulture);//冷却
                d.NumNeed = Int32.Parse(data[j++]);//最小需要触发数
                d.Num = Int32.Parse(data[j++]);//最大需要触发数
                d.SelfTrigger = Int32.Parse(data[j++]);//自身触发
                d.BackNum = Int32.Parse(data[j++]);//返回触发数
                d.AutoDestroy = Int32.Parse(data[j++]);//命中时自动消失
                d.ShakeCamera = Int32.Parse(data[j++]);//震动摄像头
                d.SelfFly = Int32.Parse(data[j++]);//自身飞行
                d.Repeat = Int32.Parse(data[j++]);//重复执行
                d.NoTargetAttack = Int32.Parse(data[j++]);//目标消失攻击
                d.FireRot = Int32.Parse(data[j++]);//朝向
                d.Target = Int32.Parse(data[j++]);//目标
                d.Attack_EvenId = Int32.Parse(data[j++]);//攻击_事件ID
                d.Attack_DamageId = Int32.Parse(data[j++]);//攻击_伤害ID
                d.Attack_Summon = Int32.Parse(data[j++]);//攻击_召唤ID
                d.Summon_Entity = Int32.Parse(data[j++]);//召唤实体
                d.Trigger = Int32.Parse(data[j++]);//触发器类型
                DataCfg_Weapon.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 武器弹药
        /// </summary>
        void LoadCfg_Weapon_Ammo()
        {
            string[] datas = GetData("Cfg_Weapon_Ammo");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Weapon_Ammo d = new Cfg_Weapon_Ammo();
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = (data[j++]);//名字
                // The ammo table repeats five of the weapon table's columns, but in its own order,
                // so it cannot share a reader with LoadCfg_Weapon.
                d.CoolDown = float.Parse(data[j++], CultureInfo.InvariantCulture);//冷却时间
                d.NumNeed = Int32.Parse(data[j++]);//最小需要触发数
                d.Num = Int32.Parse(data[j++]);//最大需要触发数
                d.AutoDestroy = Int32.Parse(data[j++]);//命中自动彻毁
                d.ShakeCamera = Int32.Parse(data[j++]);//震动摄像头
                DataCfg_Weapon_Ammo.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 武器目标
        /// </summary>
        void LoadCfg_Weapon_Target()
        {
            string[] datas = GetData("Cfg_Weapon_Target");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Weapon_Target d = new Cfg_Weapon_Target();
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = (data[j++]);//名字
                d.AttackRange = Int32.Parse(data[j++]);//攻击范围
                d.Dialogue = Int32.Parse(data[j++]);//台词开关
                d.TargetSelet = Int32.Parse(data[j++]);//目标选择器筛选类型
                d.Cont_Carp = Int32.Parse(data[j++]);//内容_身上
                d.Cont_Self = Int32.Parse(data[j++]);//内容_自身
                // Cont_Type needs at least one integer, for example "0", and an empty cell throws.
                d.Cont_Type = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//目标类型
                DataCfg_Weapon_Target.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 武器触发
        /// </summary>
        void LoadCfg_Weapon_Trigger()
        {
            string[] datas = GetData("Cfg_Weapon_Trigger");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_Weapon_Trigger d = new Cfg_Weapon_Trigger();
                d.Id = Int32.Parse(data[j++]);//ID
                d.Name = (data[j++]);//名字
                d.Cont_Battle = Int32.Parse(data[j++]);//战斗场触发
                d.Cont_Carp = Int32.Parse(data[j++]);//身上携带触发
                d.Cont_Self = Int32.Parse(data[j++]);//自身携带触发
                // Cont_Type sits between the three Cont_ columns and Type, so its '|' list
                // occupies a single tab column like any scalar.
                d.Cont_Type = Array.ConvertAll(data[j++].Split('|'), s => Int32.Parse(s));//实体类型筛选
                d.Type = Int32.Parse(data[j++]);//触发器类型
                d.TriggerNum = Int32.Parse(data[j++]);//触发次数
                d.AmmoNumRe = Int32.Parse(data[j++]);//弹药数重置
                DataCfg_Weapon_Trigger.Add(d.Id, d);
            }
        }
        /// <summary>
        /// 世界事件
        /// </summary>
        void LoadCfg_World_Even()
        {
            // Rand is parsed as a float and DicVal as a double, with '.' as the decimal separator.
            string[] datas = GetData("Cfg_World_Even");
            for (int i = 4; i < datas.Length; i++)
            {
                string[] data = datas[i].Split('\t');
                int j = 0;
                Cfg_World_Even d = new Cfg_World_Even();
                d.Id = Int32.Parse(data[j++]);//Id
                d.Name = (data[j++]);//名字
                d.Rand = float.Parse(data[j++], CultureInfo.InvariantCulture);//随机权
                d.EvenId = Int32.Parse(data[j++]);//事件Id
                d.WorldEvenId = Int32.Parse(data[j++]);//世界事件Id
                // DicKey and Val are integers, while the DicVal after them is a double, so "2.5"
                // is accepted only in that last column.
                d.DicKey = Int32.Parse(data[j++]);//字典键值
                d.Val = Int32.Parse(data[j++]);//替换值
                d.DicVal = double.Parse(data[j++], CultureInfo.InvariantCulture);//字典替换值
                // The Id check is the same as in every other table: a repeated Id throws and
                // leaves the tables after this one unread.
                DataCfg_World_Even.Add(d.Id, d);
            }
        }
        #endregion
    }
}
