/*
 * Keeps one ObjectPool per prefab path, all sharing a persistent PoolRoot transform, keyed by the
 * path relative to the Resources prefix "05_EnityPrefab/". The constructor fixes the list of known
 * paths and creates the root, then IniAllPool preloads a pool for every listed path, while
 * SpawnObjByName builds pools lazily for any other path. Each template is an instantiated copy
 * renamed to its key, and DeSpawn finds the pool by the returned transform's name, so a spawned
 * object must keep that name to be returned. The constructor has to run first, because it creates
 * poolRoot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// 实体类物体池
    /// </summary>
    public class MainObjectPool
    {
        /// <summary>
        /// Prefix put in front of every key when loading, for example "06_Bullets/01_Fire" loads
        /// "05_EnityPrefab/06_Bullets/01_Fire".
        /// </summary>
        string PathRot;
        /// <summary>
        /// 对象池
        /// </summary>
        Dictionary<string, ObjectPool> basePools;
        /// <summary>
        /// 对象池的根节点
        /// </summary>
        Transform poolRoot;

        /// <summary>
        /// Paths preloaded by IniAllPool; the same strings become the dictionary keys and the
        /// template names.
        /// </summary>
        List<string> namePathList;
        public MainObjectPool()
        {
            PathRot = "05_EnityPrefab/";
            // The order only sets the preload order, and listing a path is not needed for spawning
            // it, because SpawnObjByName loads unknown paths on demand.
            List<string> NamePathList = new List<string>();
            
            // Each entry is folder/prefab; if the prefab is absent from Resources, Resources.Load
            // returns null and Instantiate throws during IniAllPool.
            NamePathList.Add("00_Skills/00_Empty");
            NamePathList.Add("00_Skills/01_Lighting");
            NamePathList.Add("00_Skills/02_FrostHit");
            NamePathList.Add("00_Skills/03_FireHit");
            NamePathList.Add("00_Skills/04_FireBoom");
            NamePathList.Add("00_Skills/05_Meet");
            NamePathList.Add("00_Skills/06_Heal");
            NamePathList.Add("00_Skills/07_Dead");
            NamePathList.Add("00_Skills/07_Dead_1");

            NamePathList.Add("01_Hero/001_KingArthur");
            NamePathList.Add("01_Hero/001_KingArthur_1");
            NamePathList.Add("01_Hero/002_Lancelot");
            NamePathList.Add("01_Hero/003_Gawaine");
            NamePathList.Add("01_Hero/004_Bedivere");
            NamePathList.Add("01_Hero/005_Mordred");
            NamePathList.Add("01_Hero/006_Kay");
            NamePathList.Add("01_Hero/007_Galahad");
            NamePathList.Add("01_Hero/008_Tristan");
            NamePathList.Add("01_Hero/009_Gareth");
            NamePathList.Add("01_Hero/010_Ector");
            NamePathList.Add("01_Hero/011_Merlin");
            NamePathList.Add("01_Hero/011_Merlin_1");
            NamePathList.Add("01_Hero/012_ForceBlader");
            NamePathList.Add("01_Hero/013_Magician");
            NamePathList.Add("01_Hero/014_FrostWitch");
            NamePathList.Add("01_Hero/015_Machinist");
            NamePathList.Add("01_Hero/016_FlameWarlock");
            NamePathList.Add("01_Hero/017_Doomsayer");
            NamePathList.Add("01_Hero/018_Explorer");
            NamePathList.Add("01_Hero/019_Sorcerers");
            NamePathList.Add("01_Hero/020_Librarian");
            NamePathList.Add("01_Hero/021_Viviane");
            NamePathList.Add("01_Hero/022_Cyclops");
            NamePathList.Add("01_Hero/023_Mushroomer");
            NamePathList.Add("01_Hero/024_Berserker");
            NamePathList.Add("01_Hero/025_Possessed");
            NamePathList.Add("01_Hero/026_ChessPlayer");
            NamePathList.Add("01_Hero/027_Instructor");
            NamePathList.Add("01_Hero/028_HuaLing");
            NamePathList.Add("01_Hero/029_HuoPao");
            NamePathList.Add("01_Hero/030_Marksman");
            NamePathList.Add("01_Hero/100_RuanRuan");
            NamePathList.Add("01_Hero/103_MoGu");

            // Monster prefabs sit in the same 01_Hero folder as the heroes, so their keys share
            // that prefix.
            NamePathList.Add("01_Hero/Monster_000");
            NamePathList.Add("01_Hero/Monster_001");
            NamePathList.Add("01_Hero/Monster_002");
            NamePathList.Add("01_Hero/Monster_003");
            NamePathList.Add("01_Hero/Monster_004");
            NamePathList.Add("01_Hero/Monster_005");
            NamePathList.Add("01_Hero/Monster_006");
            NamePathList.Add("01_Hero/Monster_007");
            NamePathList.Add("01_Hero/Monster_008");
            NamePathList.Add("01_Hero/Monster_009");

            NamePathList.Add("03_Prop/01_Box");
            NamePathList.Add("03_Prop/02_Tree");
            NamePathList.Add("03_Prop/03_Light");
            NamePathList.Add("03_Prop/03_Light_1");
            NamePathList.Add("03_Prop/04_Wall");
            NamePathList.Add("03_Prop/05_Heath");
            NamePathList.Add("03_Prop/06_Temple_Ammo");
            NamePathList.Add("03_Prop/07_Ammo_F");
            NamePathList.Add("03_Prop/07_Ammo_H");
            NamePathList.Add("03_Prop/07_Ammo_L");
            NamePathList.Add("03_Prop/07_Ammo_S");
            NamePathList.Add("03_Prop/08_Hole");
            NamePathList.Add("03_Prop/10_Build");

            NamePathList.Add("06_Bullets/00_Frost");
            NamePathList.Add("06_Bullets/01_Fire");
            NamePathList.Add("06_Bullets/02_Wind");
            NamePathList.Add("06_Bullets/03_FlyFire");
            NamePathList.Add("06_Bullets/16_Pyroblast");

            // Tile keys follow a Tile_XX_YY pattern; a new tile needs a line here only if it
            // should be preloaded.
            NamePathList.Add("07_Tile/Tile_01_00");
            NamePathList.Add("07_Tile/Tile_01_01");
            NamePathList.Add("07_Tile/Tile_01_02");
            NamePathList.Add("07_Tile/Tile_01_03");
            NamePathList.Add("07_Tile/Tile_01_04");
            NamePathList.Add("07_Tile/Tile_01_05");
            NamePathList.Add("07_Tile/Tile_01_06");
            NamePathList.Add("07_Tile/Tile_01_07");

            NamePathList.Add("07_Tile/Tile_02_00");
            NamePathList.Add("07_Tile/Tile_02_01");
            NamePathList.Add("07_Tile/Tile_02_02");
            NamePathList.Add("07_Tile/Tile_02_03");
            NamePathList.Add("07_Tile/Tile_02_04");
            NamePathList.Add("07_Tile/Tile_02_05");
            NamePathList.Add("07_Tile/Tile_02_06");
            NamePathList.Add("07_Tile/Tile_02_07");

            NamePathList.Add("08_Weapon/001_FlyCutter");

            NamePathList.Add("10_BattleBg/BG_1");
            NamePathList.Add("10_BattleBg/BG_2");
            NamePathList.Add("11_Joystick/CanvasJoystick");
            NamePathList.Add("12_HPbar/HPBarCanvas");
            NamePathList.Add("12_HPbar/HPBarUI");
            NamePathList.Add("12_HPbar/Tile");
            NamePathList.Add("13_Chess/01_Unit");
            NamePathList.Add("13_Chess/02_Sword");
            NamePathList.Add("13_Chess/03_Bless");
            NamePathList.Add("13_Chess/04_Furious");
            NamePathList.Add("13_Chess/05_Wall");
            NamePathList.Add("13_Chess/10_Fairy");
            NamePathList.Add("13_Chess/30_Knight");
            NamePathList.Add("13_Chess/MazeUI_ChessSkill");
            NamePathList.Add("13_Chess/MazeUI_ChessUp");

            NamePathList.Add("14_UIText/Anim_Boss_Show");
            NamePathList.Add("14_UIText/Anim_UI_HeroAtt");
            NamePathList.Add("14_UIText/Anim_UI_LevelUp");
            NamePathList.Add("14_UIText/Item_Gem");
            NamePathList.Add("14_UIText/Item_Gold");
            NamePathList.Add("14_UIText/Item_Grail");
            NamePathList.Add("14_UIText/Item_Hero");
            NamePathList.Add("14_UIText/Item_Metal");
            NamePathList.Add("14_UIText/Item_Privilege");
            NamePathList.Add("14_UIText/Item_Runes");
            NamePathList.Add("14_UIText/Text_Att");
            NamePathList.Add("14_UIText/Text_Damage_Crit");
            NamePathList.Add("14_UIText/Text_Damage_Heal");
            NamePathList.Add("14_UIText/Text_Damage_Normal");
            NamePathList.Add("14_UIText/Text_Damage_Shield");
            NamePathList.Add("14_UIText/Text_Tip");

            NamePathList.Add("15_UIItem/HeroSkillDes");
            NamePathList.Add("15_UIItem/Hero_Skill");
            NamePathList.Add("15_UIItem/MailBox_Item");
            NamePathList.Add("15_UIItem/ShowItem_Item");

            // Stored once filled, so IniAllPool can walk it later.
            this.namePathList = NamePathList;

            basePools = new Dictionary<string, ObjectPool>();
            // The root is created in the active scene, and DontDestroyOnLoad keeps it through the
            // Single-mode scene loads, so pools outlive scene changes.
            poolRoot = new GameObject("PoolRoot").transform;
            Object.DontDestroyOnLoad(poolRoot.gameObject);
        }
        /// <summary>
        /// 初始化所有的对象池
        /// </summary>
        public void IniAllPool()
        {
            // Each pass loads the prefab, instantiates a copy and names it after the key, so the
            // template's name matches what DeSpawn later looks up.
            foreach (string name in namePathList)
            {
                GameObject template = Object.Instantiate(Resources.Load<GameObject>(PathRot + name));
                template.name = name;
                AddPool(name, template, poolRoot);
            }
        }
        /// <summary>
        /// 添加一个新的对象池
        /// </summary>
        /// <param name="prefabObj">预设对象</param>
        /// <param name="root">根节点</param>
        private void AddPool(string name, GameObject prefabObj, Transform root)
        {
            // For a duplicate name the first pool stays, and the newly passed template is not
            // stored in the dictionary.
            if (basePools.ContainsKey(name))
            {
                return;
            }
            // Every pool shares the same poolRoot.
            ObjectPool pool = new ObjectPool(prefabObj.transform, root);
            basePools.Add(name, pool);
        }

        /// <summary>
        /// Returns an instance placed under parent at pos, first building the pool if the name was
        /// never registered.
        /// </summary>
        public  Transform SpawnObjByName(string name, Transform parent, Vector3 pos)
        {
            // 如果不存在
            if (!basePools.ContainsKey(name))
            {
                // The lazy path repeats the load, instantiate and rename steps of IniAllPool, so
                // the first spawn of an unlisted name costs a Resources.Load.
                GameObject template = Object.Instantiate(Resources.Load<GameObject>(PathRot + name));
                template.name = name;
                AddPool(name, template, poolRoot);
                return basePools[name].Spwan(parent, pos);
            }
            return basePools[name].Spwan(parent, pos);
        }
        /// <summary>
        /// 撤销 并将 撤销对象放入到对象池
        /// </summary>
        /// <param name="tran"></param>
        public void DeSpawn(Transform tran, bool parentChange = true)
        {
            // Lookup is by tran.name, so an object renamed after spawning, or one never taken from
            // a pool, is only logged and left in place.
            if (!basePools.ContainsKey(tran.name))
            {
                GameLog.LogError("对象池里删除 " + tran.name + "失败");
                return;
            }

            // parentChange is passed on unchanged to the matching pool.
            basePools[tran.name].DeSpawn(tran, parentChange);
        }
    }
}
