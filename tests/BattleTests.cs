using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenroRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main city's auto battle: waves, the boss and its timer, active skills, trigger weapons and
/// the camera. Each test starts from a world saved past the story level and the tutorial of level 1.
/// </summary>
public class BattleTests
{
    // Starts a new world, marks the story of level 1 seen and the tutorial done, lets the test
    // prepare the world, saves both files, then starts again from them with a fixed random state.
    static void StartCity(Action<WorldData> prepare = null, int random = 7)
    {
        Play.Boot();
        Play.Click("Btn_Start");
        Game.C_PlayerData._Play._Data.m_Story.Add(1001);
        Game.C_PlayerData._Play._Data.m_NewPlayer.Clear();
        WorldData world = Game.C_PlayerData._World;
        world._Data.m_Level = new LevelData(1, 1);
        world._Data.m_Seed = 12345;
        prepare?.Invoke(world);
        Game.C_PlayerData._Play._SavePlayData();
        world._SaveWorldSaveData();
        Play.Boot(Play.Data);
        UnityEngine.Random.InitState(random);
        Play.Click("Btn_Start");
        Play.Wait(0.5f);
    }

    static bool WaitUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            if (done()) return true;
            Program.Frames(1);
        }
        return done();
    }

    static LevelData Level => Game.C_PlayerData._World._Data.m_Level;

    static List<EntityBaseData> Units(int carp) =>
        UnityEngine.Object.FindObjectsOfType<EntityBaseData>()
            .Where(u => u.Carp == carp && (u.Type == Enum_UnitType.Hero || u.Type == Enum_UnitType.Unit) && u.M_State != Enum_Unit_State.Dead)
            .ToList();

    static EntityBaseData Hero(int entityCfg) => Units(1).Single(u => u.CfgId == entityCfg);

    static int TriggerAmmo(EntityBaseData hero) => hero.M_TriggerWeapon[0].GetComponent<EntityAmmoData>().M_Num;

    // Texts of every active object of that name, as the screen would list them.
    static List<string> Texts(string name) =>
        UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == name).Select(t => t.text).ToList();

    static bool Shown(string name) => Play.Find(name) != null;

    static JObject Saved(string file) => JObject.Parse(File.ReadAllText(Path.Combine(Play.Data, file)));

    [Fact]
    public void HeroesPerFollowerBeatTheWavesAndKillsPayGoldAndManaUntilTheBossComes()
    {
        StartCity(w =>
        {
            w._Data.GetNewHero(2);
            w._Data.m_Mana = 97;
        });
        Assert.Equal(new[] { 1001, 1002 }, Units(1).Select(u => u.CfgId).OrderBy(i => i));
        EntityBaseData monster = Assert.Single(Units(2));
        Assert.InRange(monster.CfgId, 2001, 2004);
        Assert.Equal("0/2", Play.Text("MonsterNum"));

        // Heroes see the monster, charge and hit it: damage texts of their attacks, the bar drops.
        EntityUnderFireData life = monster.GetComponent<EntityUnderFireData>();
        Assert.True(WaitUntil(() => life.Hp < life.HpMax, 3));
        Assert.Contains(Play.Text("14_UIText/Text_Damage_Normal"), new[] { "15", "25" });
        Assert.Equal((float)(life.Hp / life.HpMax), monster.GetComponentInChildren<HpBarItem>().HpBarSlider.value);

        Assert.True(WaitUntil(() => Level.m_Monster == 1, 10));
        Assert.Equal("1/2", Play.Text("MonsterNum"));
        Assert.Equal(99, Game.C_PlayerData._World._Data.m_Mana);
        Assert.Equal(1, Game.C_PlayerData._World._Data.m_Gold);
        Play.Wait(0.6f);
        Assert.Equal("1", Play.Text("Gold_Val"));

        // The last wave brings the boss with its timer; mana stops at its maximum.
        Assert.True(WaitUntil(() => Level.m_Type == Enum_Level_Type.Boss, 10));
        Assert.Equal(100, Game.C_PlayerData._World._Data.m_Mana);
        Play.Wait(0.5f);
        EntityBaseData boss = Assert.Single(Units(2));
        Assert.Equal(2101, boss.CfgId);
        Assert.Equal(240, boss.GetComponent<EntityUnderFireData>().HpMax, 3);
        Assert.True(float.Parse(Play.Text("BossTime")) < 30);
        Assert.True(Shown("Btn_GoAway"));
        Assert.False(Shown("MonsterShow"));
    }

    [Fact]
    public void KillingTheBossSavesTheNextLevelAndMovesTheHeroesToItsArea()
    {
        StartCity(w =>
        {
            w._Data.m_Level.m_Monster = 1;
            w._Data.m_Follow[1].M_Level = 55;
        });
        Assert.True(WaitUntil(() => Level.m_Id == 2 && !Game.C_TempData.Battle.MoveSceneLock, 20));
        Assert.Equal("2", Play.Text("Level_Val"));
        Assert.Equal("0/3", Play.Text("MonsterNum"));
        Assert.False(Play.Find("BossTime").GetComponent<Text>().enabled);

        JObject world = Saved("SaveWorld.json");
        Assert.Equal(2, (int)world["m_Level"]["m_Id"]);
        Assert.Equal(3, (int)world["m_Level"]["m_MonsterMax"]);
        Assert.Equal(2, (int)Saved("SavePlay.json")["m_LevelMax"][0]);
        // Saved as a fresh normal level; the wave monster paid 1 gold and the 200-hp boss 2.
        Assert.Equal((int)Enum_Level_Type.Normal, (int)world["m_Level"]["m_Type"]);
        Assert.Equal(3, (double)world["m_Gold"]);

        // The floor is the new area's tiles only, its map table's props stand where it says, and
        // the heroes and camera are shifted back next to them.
        Cfg_Area area = Game.C_CfgData.DataCfg_Area[Level.m_AreaId];
        Transform floor = Play.Find("Battle_Layer_1").transform;
        List<Transform> tiles = Enumerable.Range(0, floor.childCount).Select(i => floor.GetChild(i))
            .Where(t => t.gameObject.activeSelf && t.GetComponent<EntityBaseData>() == null).ToList();
        Assert.Equal((area.AreaMap_X - 2) * area.AreaMap_Z, tiles.Count);
        Assert.All(tiles, t => Assert.Contains(t.name, area.Tile_Light.Concat(area.Tile_Shadow)));
        Assert.All(tiles, t => Assert.InRange(t.position.z, -5, area.AreaMap_Z - 5));
        List<AreaUnit> map = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AreaUnit>>(
            Resources.Load<TextAsset>("01_Config/MapTable/" + area.AreaName).ToString());
        List<EntityBaseData> props = UnityEngine.Object.FindObjectsOfType<EntityBaseData>().Where(u => u.Type == Enum_UnitType.Prop).ToList();
        Assert.Equal(map.Select(m => m.M_Pos).OrderBy(p => p.z).ThenBy(p => p.x), props.Select(p => p.transform.position).OrderBy(p => p.z).ThenBy(p => p.x));
        Assert.InRange(Hero(1001).transform.position.z, 6.5f, 7.5f);
        CameraLookAt camera = Play.Find("MainCamera").GetComponent<CameraLookAt>();
        Assert.Same(Hero(1001).transform, camera.LookAtTransform);
        Assert.Equal(camera.IniLookAtPos.z + Hero(1001).transform.position.z, camera.transform.position.z, 3);
    }

    [Fact]
    public void BossButtonsAndTheTimerSwitchBetweenTheBossAndTheRepeatedLevel()
    {
        // Saved during a boss fight: the level comes back as a repeat level.
        StartCity(w =>
        {
            w._Data.m_Level = new LevelData(1, 1, Enum_Level_Type.Boss, 2);
            w._Data.m_Follow[1].M_Level = 20;
            w._Data.m_World_Att[(int)Enum_Battle_Att.P_BossTime] = 1;
        });
        Assert.Equal(Enum_Level_Type.Repeat, Level.m_Type);
        Assert.True(Shown("Btn_Boss"));
        Assert.False(Shown("Btn_GoAway"));
        Assert.False(Shown("MonsterShow"));

        // A kill on a repeat level counts nothing and brings the next monster of the same level.
        Assert.True(WaitUntil(() => Units(2).Count == 0, 10));
        Play.Wait(0.5f);
        Assert.Equal(2, Level.m_Monster);
        Assert.Equal(1, Level.m_Id);
        Assert.NotEqual(2101, Assert.Single(Units(2)).CfgId);

        Play.Click("Btn_Boss");
        Play.Wait(0.5f);
        Assert.Equal(2101, Assert.Single(Units(2)).CfgId);
        Assert.True(Shown("Btn_GoAway"));
        Assert.False(Shown("Btn_Boss"));
        Assert.Equal((int)Enum_Level_Type.Boss, (int)Saved("SaveWorld.json")["m_Level"]["m_Type"]);

        // The timer runs out: the boss leaves with tip 311 and the level repeats.
        Play.Wait(2);
        Assert.Equal(Game.C_Localization.BulitText(311), Play.Text("14_UIText/Text_Tip"));
        Assert.Equal(Enum_Level_Type.Repeat, Level.m_Type);
        Assert.Equal((int)Enum_Level_Type.Repeat, (int)Saved("SaveWorld.json")["m_Level"]["m_Type"]);
        Assert.True(Shown("Btn_Boss"));
        Play.Wait(0.5f);
        Assert.NotEqual(2101, Assert.Single(Units(2)).CfgId);

        // Called just after a wave's kill, before that wave's next monster comes, only the boss
        // comes. Leaving it by the button ends it the same way, without the tip.
        Assert.True(WaitUntil(() => Units(2).Count == 0, 10));
        Play.Wait(0.1f);
        Play.Click("Btn_Boss");
        Play.Wait(0.5f);
        Assert.Equal(1, Level.m_Id);
        Assert.Equal(2101, Assert.Single(Units(2)).CfgId);
        int tips = Texts("14_UIText/Text_Tip").Count;
        Play.Click("Btn_GoAway");
        Play.Wait(0.5f);
        Assert.Equal(Enum_Level_Type.Repeat, Level.m_Type);
        Assert.Equal(1, Level.m_Id);
        Assert.True(Shown("Btn_Boss"));
        Assert.NotEqual(2101, Assert.Single(Units(2)).CfgId);
        Assert.True(Texts("14_UIText/Text_Tip").Count <= tips);
    }

    [Theory]
    // Past level 5 a boss off the multiples of 5 is a wave monster of the first two with boss
    // (class 2) health; a multiple of 5 brings the level row's boss with its own class.
    [InlineData(7, new[] { 2001, 2002 }, 2)]
    [InlineData(10, new[] { 2102 }, 3)]
    public void TheBossAndItsHealthFollowTheLevel(int level, int[] bosses, int bossClass)
    {
        StartCity(w =>
        {
            w._Data.m_Level = new LevelData(level, 1, Enum_Level_Type.Boss);
            Game.C_PlayerData._Play._Data.m_LevelMax[0] = level;
        });
        Play.Click("Btn_Boss");
        Play.Wait(0.5f);
        EntityBaseData boss = Assert.Single(Units(2));
        Assert.Contains(boss.CfgId, bosses);
        Assert.Equal(bossClass, boss.Hero_ID_OrType);
        Assert.Equal(Function_World.MonsterHp(level, bossClass), boss.GetComponent<EntityUnderFireData>().HpMax, 3);
    }

    [Fact]
    public void ASkillSpendsManaBuffsAndFiresTriggerWeaponsAndManaRefillsEachGameMinute()
    {
        StartCity(w =>
        {
            w._Data.m_Skill[10].M_Level = 1;
            w._Data.m_Mana = 59;
            w._Data.m_World_Att[(int)Enum_Battle_Att.P_KillManaAdd] = 0;
            Game.C_PlayerData._Play._Data.m_Story.Add(0);
        });
        const string icon = "SkillShow_Item(Clone)/Btn_Icon";
        Assert.Equal("20", Play.Text("CostMana"));
        Assert.Equal("59/100", Play.Text("ManaNum"));
        Assert.True(Play.Find(icon).GetComponent<Button>().interactable);

        Play.Click(icon);
        Assert.Equal("39/100", Play.Text("ManaNum"));
        Assert.Equal(1, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_NormalCoolDwone));
        Assert.Equal("12.0", Play.Text("CoolDown"));
        // Hero 1's cleave got a shot and hits for twice his 15.
        Assert.True(WaitUntil(() => Texts("14_UIText/Text_Damage_Normal").Contains("30"), 1));
        Assert.Equal(0, TriggerAmmo(Hero(1001)));

        // Enough mana but the skill is still running: the click does nothing.
        Play.Click(icon);
        Assert.Equal(39, Game.C_PlayerData._World._Data.m_Mana);
        Play.Wait(12.5f);
        Assert.Equal(0, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_NormalCoolDwone));
        Play.Click(icon);
        Assert.Equal(19, Game.C_PlayerData._World._Data.m_Mana);
        Assert.False(Play.Find(icon).GetComponent<Button>().interactable);

        // A game minute adds P_ManaAdd (kills add nothing here): 20 is enough again.
        Assert.True(WaitUntil(() => Game.C_PlayerData._World._Data.m_Mana > 19, 60));
        Assert.Equal(20, Game.C_PlayerData._World._Data.m_Mana);
        Assert.Equal("20/100", Play.Text("ManaNum"));
        Assert.True(Play.Find(icon).GetComponent<Button>().interactable);
    }

    [Fact]
    public void KillsLoadTriggerWeaponsAndTheCameraFollowsTheHeroOntoAMountAndBack()
    {
        // Random state 2 picks the forest, whose map table puts a horse by the squire's place, out
        // of Arthur's reach.
        StartCity(w => w._Data.GetNewHero(12), 2);
        EntityBaseData arthur = Hero(1001);
        EntityBaseData squire = Hero(1012);
        CameraLookAt camera = Play.Find("MainCamera").GetComponent<CameraLookAt>();
        EntityBaseData horse = camera.LookAtTransform.GetComponent<EntityBaseData>();
        Assert.Equal(5201, horse.CfgId);
        Assert.Same(squire, horse.MountMaster);
        Assert.Equal(Enum_Unit_State.Sleep, squire.M_State);
        Assert.False(squire.GetComponent<EntityUnderFireData>().HPBar.gameObject.activeSelf);
        Assert.Equal(camera.IniLookAtPos.x + horse.transform.position.x, camera.transform.position.x, 3);

        // The horse's time ends: the squire gets off and the camera comes back to him.
        Assert.True(WaitUntil(() => horse == null, 3));
        Assert.Same(squire.transform, camera.LookAtTransform);
        Assert.Equal(Enum_Unit_State.Normal, squire.M_State);
        Assert.True(squire.GetComponent<EntityUnderFireData>().HPBar.gameObject.activeSelf);
        Play.Wait(0.1f);
        Assert.Equal(camera.IniLookAtPos.x + squire.transform.position.x, camera.transform.position.x, 3);

        // A death is a battle event: each hero's trigger weapon gets a shot, fired at the next monster.
        Assert.True(WaitUntil(() => Level.m_Monster == 1, 10));
        Assert.Equal(1, TriggerAmmo(arthur));
        Assert.Equal(1, TriggerAmmo(squire));
        Assert.True(WaitUntil(() => TriggerAmmo(arthur) == 0 && TriggerAmmo(squire) == 0, 2));
    }
}
