/*
 * xUnit tests of the main city scene, driven through Play and a few local helpers that find active
 * objects by name, click them, and read or edit the JSON saves in Play.Data. Most tests call
 * EnterCity, which boots a fresh install, seeds both random sources and plays the story dialogue
 * to its end so the pages are unlocked. Other tests boot directly to check the state before the
 * dialogue. State is read through the World and PlaySave ref properties and changed through the
 * game's own methods, then compared with on-screen text and the saved files. A reboot with
 * Play.Data sees only what is on disk, so EditSave just before it changes what the next run loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenroRex;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainCityTests
{
    // ---- helpers of this file -------------------------------------------------------------

    // By reference: both are struct fields whose methods change them in place.
    static ref WorldSaveData World => ref Game.C_PlayerData._World._Data;
    static ref PlaySaveData PlaySave => ref Game.C_PlayerData._Play._Data;

    // A fresh install entering the city: the NPC story dialogue is played to its end (Merlin
    // joins, the pages unlock). Both random sources are seeded so every run plays the same.
    static void EnterCity()
    {
        Play.Boot();
        UnityEngine.Random.InitState(7);
        Play.Click("Btn_Start");
        Game.C_RandSeed.Seed = 7;
        // Waits up to 20 half-second steps for the dialogue panel, then clicks through it at most
        // 10 times until the Selet_1 choice shows; both loops are bounded so a missing object
        // cannot loop forever.
        for (int i = 0; i < 20 && Active("Btn_Panel") == null; i++) Play.Wait(0.5f);
        for (int i = 0; i < 10 && Active("Selet_1") == null; i++) Play.Click("Btn_Panel");
        Play.Click("Selet_1");
        Play.Wait(0.5f);
    }

    // Quiet look-up of the active objects named so, depth-first over the roots.
    static List<GameObject> All(string name)
    {
        var list = new List<GameObject>();
        void Walk(Transform t)
        {
            // An inactive object cuts off its whole subtree, so children of a hidden panel are
            // never matched, even if they are active themselves.
            if (!t.gameObject.activeInHierarchy) return;
            if (t.name == name) list.Add(t.gameObject);
            foreach (Transform c in t) Walk(c);
        }
        // Matches come in root order and then depth-first, so callers that take index [0] get the
        // first match in this walk.
        foreach (var root in Engine.Roots()) Walk(root.transform);
        return list;
    }

    /// <summary>
    /// Returns null when nothing active has the name; the tests use that to assert that a panel is
    /// hidden or gone.
    /// </summary>
    static GameObject Active(string name) => All(name).FirstOrDefault();

    static GameObject Child(GameObject go, string name) => go.FindTheChild(name).gameObject;

    static string TextOf(GameObject go, string child) => Child(go, child).GetComponent<Text>().text;

    // Exactly this much gold, through the game's own earning and spending.
    static void SetGold(double gold)
    {
        // Earning 100000 first makes the spend m_Gold - gold non-negative for any target up to the
        // new total; for example, a target of 5 with 0 gold earns 100000 and then spends 99995.
        World.C_Gold_Get(100000);
        World.C_Gold_Cost(World.m_Gold - gold);
    }

    static void Click(GameObject go)
    {
        // The click goes through the event system, then one frame is run so the assertions after
        // it see the UI as it stands after that frame.
        UnityEngine.EventSystems.Pointer.Click(go);
        Program.Frames(1);
    }

    /// <summary>
    /// Reads the file from disk on each call, so it shows what the game has written so far.
    /// </summary>
    static JObject Saved(string name) => JObject.Parse(File.ReadAllText(Path.Combine(Play.Data, name + ".json")));

    /// <summary>
    /// Used just before Play.Boot(Play.Data), so the next run loads the edited file.
    /// </summary>
    static void EditSave(string name, Action<JObject> edit)
    {
        JObject json = Saved(name);
        edit(json);
        File.WriteAllText(Path.Combine(Play.Data, name + ".json"), json.ToString());
    }

    /// <summary>
    /// With five pages at 0..4 the value is index / 4: skill 0, hero 0.25, world 0.5, shop 1.
    /// </summary>
    static float ScrollValue => Active("Scrollbar").GetComponent<Scrollbar>().value;

    // ---- 1. entering the city ------------------------------------------------------------

    [Fact]
    public void EnteringTheCityCreatesAWorldAndTheNextRunLoadsIt()
    {
        Play.Boot();
        Play.Click("Btn_Start");
        Play.Wait(1);
        Assert.Equal(2, Game.C_Scene.SceneId);
        // One second after the start click, both save files are already on disk even though the
        // dialogue is not finished.
        JObject world = Saved("SaveWorld");
        Assert.Equal(100, (double)world["m_Mana"]);
        // m_Follow is saved as a JSON object keyed by hero id; a new world holds only hero 1, and
        // hero 11 appears on the reload below after the dialogue.
        Assert.Equal(new[] { "1" }, ((JObject)world["m_Follow"]).Properties().Select(p => p.Name));
        Assert.Equal(new[] { 2 }, Saved("SavePlay")["m_Story"].Select(t => (int)t));

        // The scene's own objects.
        GameObject worldBuff = GameObject.FindGameObjectWithTag("TagWorldBuff");
        Assert.NotNull(worldBuff.GetComponent<BuffAttData>());
        Assert.NotNull(worldBuff.GetComponent<GameObjectEntity>());
        UnitSpawnData spawn = UnityEngine.Object.FindObjectOfType<UnitSpawnData>();
        Assert.Equal(2, spawn.m_BattleTra.Length);
        Assert.NotNull(spawn.GetComponent<GameObjectEntity>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<EvenTriggerData>().GetComponent<GameObjectEntity>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<CameraLookAt>().GetComponent<Camera>());
        Battle_Manager battle = UnityEngine.Object.FindObjectOfType<Battle_Manager>();
        Assert.Same(spawn, battle.UnitSpawnData);
        Assert.NotNull(battle.MainCamera.GetComponent<CameraLookAt>());
        Assert.NotNull(battle.ShadowPlane);
        Assert.NotSame(battle.Light, battle.ShadowLight);
        // One of the two lights is on, as the hero shadow setting says.
        Assert.Single(new[] { battle.Light, battle.ShadowLight }, l => l.gameObject.activeSelf);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<WorldEven_Manager>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Maze_Manager>().MazeTra);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<UI_Maze_Control>());

        // The story dialogue hides the pages; the top bar stays.
        Assert.Equal("1", Play.Text("Level_Val"));
        Assert.Equal("0", Play.Text("Gold_Val"));
        Assert.Equal("0", Play.Text("Gem_Val"));
        Assert.NotNull(Active("UIBattle_Dialogue(Clone)"));
        Assert.NotNull(Active("UIMainCity_ItemMail(Clone)"));
        Assert.Null(Active("UIMainCity_1_Skill(Clone)"));
        for (int i = 0; i < 10 && Active("Selet_1") == null; i++) Play.Click("Btn_Panel");
        Play.Click("Selet_1");
        foreach (string page in new[] { "1_Skill", "2_Hero", "3_World", "4_Artifact", "5_Shop" })
            Assert.NotNull(Active("UIMainCity_" + page + "(Clone)"));
        Assert.Equal("Shop", TextOf(Active("UIMainCity_5_Shop(Clone)"), "Text_6114"));
        // Kept so the checks after the reload can show that the next run loaded this world rather
        // than creating a new one.
        ulong seed = World.m_Seed;

        Play.Boot(Play.Data);
        Play.Click("Btn_Start");
        Play.Wait(1);
        Assert.Equal(seed, World.m_Seed);
        Assert.Equal(new[] { 1, 11 }, World.m_Follow.Keys.OrderBy(k => k));
        Assert.Contains(1001, PlaySave.m_Story);
        // The story is done, so no dialogue and the pages show at once.
        Assert.Null(Active("UIBattle_Dialogue(Clone)"));
        Assert.Equal(2, All("HeroData_Item(Clone)").Count);
    }

    // ---- 2. switching pages -------------------------------------------------------------

    [Fact]
    public void TabsMoveTheScrollbarToTheirPageAndLockedPagesRefuse()
    {
        Play.Boot();
        Play.Click("Btn_Start");
        Play.Wait(1);
        // A new world opens on the world page (2 of 0..4) and has only that page unlocked.
        Assert.Equal(0.5f, ScrollValue);
        Play.Click("Tab_Skill");
        // While the skill page is locked, its tab leaves the scrollbar on the world page and
        // Lock_0 stays shown.
        Assert.Equal(0.5f, ScrollValue);
        Assert.NotNull(Active("Lock_0"));

        for (int i = 0; i < 10 && Active("Selet_1") == null; i++) Play.Click("Btn_Panel");
        Play.Click("Selet_1");
        Assert.Null(Active("Lock_0"));
        Play.Click("Tab_Skill");
        Assert.Equal(0f, ScrollValue);
        Play.Wait(0.1f);
        Assert.NotNull(Active("Text_6110"));
        Assert.Null(Active("Text_6112"));
        Play.Click("Tab_Shop");
        // After the unlock each tab sets the value of its own page, as the index / 4 rule above
        // gives.
        Assert.Equal(1f, ScrollValue);
        Play.Click("Tab_Hero");
        Assert.Equal(0.25f, ScrollValue);
    }

    // ---- 3. active skills -----------------------------------------------------------------

    [Fact]
    public void LearningASkillSpendsGoldAndPutsItOnTheWorldPage()
    {
        EnterCity();
        // Exactly the price of the first skill: a tenth of a level-1 monster's hp, shown as 10
        // (the float 0.1f makes it 10.0000001).
        SetGold(World.m_Skill[10].SkillUpCost());
        // The leading spaces are part of the expected cost text.
        Assert.Equal("      10", TextOf(All("SkillUp_Item(Clone)")[0], "Up_Cost"));
        List<GameObject> items = All("SkillUp_Item(Clone)");
        GameObject wind = items[0], fire = items[1];
        Assert.True(Child(wind, "Btn_Icon").GetComponent<Button>().interactable);
        Assert.False(Child(fire, "Btn_Icon").GetComponent<Button>().interactable);

        // The gold was set to exactly the price, so this click leaves 0 gold, which the checks
        // below assert.
        Click(Child(wind, "Btn_Icon"));
        Assert.Equal(1, World.m_Skill[10].M_Level);
        Assert.Equal(0, World.m_Gold);
        Assert.Equal("0", Play.Text("Gold_Val"));
        Assert.Equal("1", TextOf(wind, "Up_Level"));
        Assert.False(Child(wind, "Up_Show").activeSelf);
        // The new price is shown as 13; per the next test, prices follow the monster hp at levels
        // 1, 3, 5, 7 and 9, so this is the level-3 entry.
        Assert.Equal("      13", TextOf(wind, "Up_Cost"));
        // Only the learned skill, config id 10, has an entry on the world page.
        Assert.Equal(new[] { 10 }, All("SkillShow_Item(Clone)").Select(s => s.GetComponent<UI_SkillShow_Item>().skillData.M_CfgId));

        // Without gold the button is off and a click changes nothing.
        Assert.False(Child(fire, "Btn_Icon").GetComponent<Button>().interactable);
        Click(Child(fire, "Btn_Icon"));
        Assert.Equal(0, World.m_Skill[11].M_Level);
        Assert.Equal(0, World.m_Gold);
    }

    [Fact]
    public void ASkillStopsAtItsMaxLevelAndIsShownOnTheWorldPageOnce()
    {
        EnterCity();
        World.C_Gold_Get(1000);
        GameObject wind = All("SkillUp_Item(Clone)")[0];
        // Gold is read after the gain, so the five prices can be checked against it to six decimal
        // places.
        double gold = World.m_Gold;
        // Prices: a tenth of the monster hp at the levels of CostVal 1|3|5|7|9.
        double sum = new[] { 1, 3, 5, 7, 9 }.Sum(l => Function_World.MonsterHp(l) * 0.1f);
        for (int i = 0; i < 5; i++) Click(Child(wind, "Btn_Icon"));
        Assert.Equal(5, World.m_Skill[10].M_Level);
        Assert.Equal(gold - sum, World.m_Gold, 6);
        Assert.False(Child(wind, "Btn_Icon").GetComponent<Button>().interactable);
        Assert.Equal(Game.C_Localization.BulitText(51), TextOf(wind, "Up_Show"));
        Assert.False(Child(wind, "Up_CostShow").activeSelf);
        // Five level-ups still leave a single entry for the skill on the world page.
        Assert.Single(All("SkillShow_Item(Clone)"));

        // More gold does not re-enable it.
        World.C_Gold_Get(1000);
        Assert.False(Child(wind, "Btn_Icon").GetComponent<Button>().interactable);
    }

    // ---- 4. privileges ------------------------------------------------------------------

    [Fact]
    public void APrivilegeSpendsGemsShowsItsCooldownAndItsBuffRunsOut()
    {
        EnterCity();
        GameObject golden = All("Privilege_Item(Clone)")[0];
        Assert.False(Child(golden, "Btn_Icon").GetComponent<Button>().interactable);
        PlaySave.C_Gem_Get(25);
        // Gaining the gems alone turns the button on; no click happens in between.
        Assert.True(Child(golden, "Btn_Icon").GetComponent<Button>().interactable);
        // The lifetime total is saved with the gain, or a run closed now would see spent gems as cheating.
        Assert.Equal(25, (int)Saved("SavePlay")["m_SumGem"]);

        Click(Child(golden, "Btn_Icon"));
        // The purchase costs 10 gems, 25 - 10 = 15, and the checks below confirm it in the field,
        // in the top bar and in the saved file.
        Assert.Equal(15, PlaySave.m_Gem);
        Assert.Equal("15", Play.Text("Gem_Val"));
        Assert.Equal(15, (int)Saved("SavePlay")["m_Gem"]);
        Assert.False(Child(golden, "Btn_Icon").GetComponent<Button>().interactable);
        // The cooldown reads h:m:s and is already one second under the 300 s duration.
        Assert.Equal("0:4:59", TextOf(golden, "Priv_CoolDown"));
        // Golden Hour: I_GoldAll +1 for 300 s, kept under its id for the next run.
        Assert.Equal(1, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldAll));
        Assert.Equal(300, PlaySave.m_SkillBuffTime[20]);

        // Let it run out soon rather than in five minutes.
        BuffAttData buffs = GameObject.FindGameObjectWithTag("TagWorldBuff").GetComponent<BuffAttData>();
        // The buff is found by save id 20, the same key that m_SkillBuffTime uses.
        buffs.m_ListBuff.Single(b => b.m_SaveId == 20).m_Time = 2;
        Play.Wait(3);
        // On expiry the attribute falls back to 0, and both the buff entry and its saved time are
        // gone.
        Assert.Equal(0, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldAll));
        Assert.DoesNotContain(buffs.m_ListBuff, b => b.m_SaveId == 20);
        Assert.False(PlaySave.m_SkillBuffTime.ContainsKey(20));
    }

    [Fact]
    public void APrivilegeItemIsSpentBeforeGemsAndARunningBuffGoesOnInTheNextRun()
    {
        EnterCity();
        PlaySave.C_Gem_Get(25);
        Click(Child(All("Privilege_Item(Clone)")[0], "Btn_Icon"));
        // Puts two items of id 21 straight into the save file for the next run to load.
        EditSave("SavePlay", json => json["m_Privilege_Item"] = new JObject { ["21"] = 2 });

        // The next run starts 100 s later: Golden Hour has 200 s left.
        Play.Boot(Play.Data);
        // Set after the boot and before the start click, so entering the city reads a 100 s gap.
        Game.C_SetData.LastLogonTime = DateTime.Now.AddSeconds(-100).ToString();
        Play.Click("Btn_Start");
        Play.Wait(0.1f);
        // InRange leaves room for the seconds the run itself takes.
        Assert.InRange(PlaySave.m_SkillBuffTime[20], 195, 200);
        Assert.Equal(1, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldAll));
        List<GameObject> items = All("Privilege_Item(Clone)");
        Assert.StartsWith("0:3:", TextOf(items[0], "Priv_CoolDown"));
        Assert.False(Child(items[0], "Btn_Icon").GetComponent<Button>().interactable);

        // War Banner: the item is spent, not the gems.
        GameObject banner = items[1];
        Assert.Equal("2", TextOf(banner, "Priv_ItemNum"));
        double allDamage = Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_AllDamage);
        Click(Child(banner, "Btn_Icon"));
        Assert.Equal(1, PlaySave.m_Privilege_Item[21]);
        // Gems stay at the 15 left by the earlier run's purchase.
        Assert.Equal(15, PlaySave.m_Gem);
        Assert.Equal("1", TextOf(banner, "Priv_ItemNum"));
        // The item adds 1 on top of whatever B_AllDamage was before.
        Assert.Equal(allDamage + 1, Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_AllDamage));
        Assert.Equal(1, (int)Saved("SavePlay")["m_Privilege_Item"]["21"]);
    }

    // ---- 5. heroes ------------------------------------------------------------------------

    [Fact]
    public void LevellingAHeroSpendsGoldAndTheDetailsShowIt()
    {
        EnterCity();
        GameObject arthur = All("HeroData_Item(Clone)")[0];
        Assert.Equal("Arthur", TextOf(arthur, "Hero_Name"));
        Assert.False(Child(arthur, "Btn_LevelUP").GetComponent<Button>().interactable);
        // Following the formula given in the next test, the level 1 -> 2 price is 5 * 1.1^0 *
        // 1000^0 = 5, so this exact amount allows the level-up and leaves 0 gold.
        SetGold(5);
        Assert.True(Child(arthur, "Btn_LevelUP").GetComponent<Button>().interactable);

        Click(Child(arthur, "Btn_LevelUP"));
        Assert.Equal(2, World.m_Follow[1].M_Level);
        Assert.Equal(0, World.m_Gold);
        Assert.Equal("2", TextOf(arthur, "Hero_Level"));
        Assert.False(Child(arthur, "Btn_LevelUP").GetComponent<Button>().interactable);

        // Merlin's card opens Merlin's details.
        Click(Child(All("HeroData_Item(Clone)")[1], "Icon"));
        Assert.Equal("Merlin", Play.Text("HeroName"));
        Assert.Equal("1", Play.Text("HeroLevel"));
        // A row for the hero itself, then one per skill.
        Assert.Equal(7, Active("SkillPanle").transform.childCount);
        Play.Click("Btn_Closed");
        // Closing removes the details panel; Arthur's details then show his new level 2.
        Assert.Null(Active("UIBattle_HeroDes(Clone)"));
        Click(Child(arthur, "Icon"));
        Assert.Equal("Arthur", Play.Text("HeroName"));
        Assert.Equal("2", Play.Text("HeroLevel"));
        Assert.Equal(7, Active("SkillPanle").transform.childCount);
    }

    [Fact]
    public void AtLevelTwentyTheButtonLearnsTheNextSkillInsteadOfLevelling()
    {
        EnterCity();
        // Setting the level straight to 19 lets one paid click reach 20.
        World.m_Follow[1].M_Level = 19;
        World.C_Gold_Get(2000);
        GameObject arthur = All("HeroData_Item(Clone)")[0];
        Click(Child(arthur, "Btn_LevelUP"));
        HeroData hero = World.m_Follow[1];
        Assert.Equal(20, hero.M_Level);
        // Reaching level 20 makes skill 2 learnable, and the button switches to learning it.
        Assert.Equal(new List<int> { 2 }, hero.M_LearnSkill);
        // Ten times the level-up price at level 20: 5 * 1.1^19 * 1000^0.19 = 113 -> 1130.
        Assert.Equal("      1.13K", TextOf(arthur, "Hero_Cost"));
        Assert.Equal("Heavy Strike", TextOf(arthur, "Hero_LearnSkill"));

        double gold = World.m_Gold;
        Click(Child(arthur, "Btn_LevelUP"));
        Assert.Equal(20, hero.M_Level);
        Assert.Equal(new List<int> { 1, 2 }, hero.M_HeroSkill);
        Assert.Empty(hero.M_LearnSkill);
        // Learning skill 2 also sets hero attribute 44 to 1.
        Assert.Equal(1, hero.M_HeroAtt[44]);
        // The learn price is exactly the 1130 shown on the card.
        Assert.Equal(gold - 1130, World.m_Gold);
        // Learned icons are lit, the next one greyed with its level; the cost line is a level again.
        Transform icons = Child(arthur, "SkillIconPlane").transform;
        // Three icons: two learned skills, then the next skill, greyed, with text 204 filled in
        // with its level, 50.
        Assert.Equal(3, icons.childCount);
        Assert.Equal(Game.C_Localization.BulitText(204, new[] { "50" }), icons.GetChild(2).gameObject.FindTheChild("Text").GetComponent<Text>().text);
        Assert.True(Child(arthur, "Hero_DamageAdd").activeSelf);

        // At level 50 the next skill waits; its price (10 x ~15.7K) is out of reach, so the
        // click does nothing.
        hero.M_Level = 49;
        World.C_Gold_Get(20000);
        Click(Child(arthur, "Btn_LevelUP"));
        Assert.Equal(50, hero.M_Level);
        Assert.Equal(new List<int> { 3 }, hero.M_LearnSkill);
        // The button stays off while the learn price is out of reach.
        Assert.False(Child(arthur, "Btn_LevelUP").GetComponent<Button>().interactable);
        gold = World.m_Gold;
        Click(Child(arthur, "Btn_LevelUP"));
        Assert.Equal(new List<int> { 1, 2 }, hero.M_HeroSkill);
        // The click on the disabled button neither learns the skill nor spends gold.
        Assert.Equal(gold, World.m_Gold);
    }

    // ---- 6. artifacts -----------------------------------------------------------------------

    [Fact]
    public void BuyingAndUpgradingAnArtifactSpendsRunesAndRecomputesItsAttributes()
    {
        EnterCity();
        // The gain also updates the saved lifetime total m_SumRunes, checked right after.
        PlaySave.C_Runes_Get(20);
        Assert.Equal(20, (double)Saved("SavePlay")["m_SumRunes"]);
        // Waits briefly before the Runes label is read.
        Play.Wait(0.1f);
        Assert.Equal("20", Play.Text("Runes"));
        Play.Click("NewArtifact");
        // The first new artifact costs 1 rune: 20 -> 19.
        Assert.Equal(19, PlaySave.m_Runes);
        Assert.Equal("19", Play.Text("Runes"));
        // The offer's name is read before the pick, so the owned artifact can be matched to it
        // afterwards.
        string offered = Play.Text("Name_2");
        Play.Click("Btn_2");
        Play.Click("Btn_Ok");
        Assert.Null(Active("UIBattle_SeletArtifact(Clone)"));
        int id = PlaySave.m_Artifact.Keys.Single();
        Cfg_Artifact cfg = Game.C_CfgData.DataCfg_Artifact[id];
        Assert.Equal(offered, Game.C_Localization.BulitText(cfg.Name));
        Assert.Equal(1, PlaySave.m_Artifact[id].M_Level);
        // Attribute 40 gains 0.1 per artifact level, which the page shows as X1.10; the artifact's
        // UpAtt2 bonus scales with the level too.
        Assert.Equal(0.1f, Game.C_TempData.Battle.m_Att_Artifact[40], 6);
        Assert.Equal(cfg.UpAtt2_Vall, Game.C_TempData.Battle.m_Att_Artifact[cfg.UpAtt2_Type], 6);
        Assert.Equal(1, (int)Saved("SavePlay")["m_Artifact"][id.ToString()]["M_Level"]);
        Assert.Equal(" X1.10", TextOf(Active("UIMainCity_4_Artifact(Clone)"), "AllDamage"));

        // Level 1 -> 2 costs 2*2 + 2 = 6 runes.
        GameObject item = Active("Artifact_Item(Clone)");
        Assert.Equal("      6", TextOf(item, "Art_Cost"));
        Click(Child(item, "Btn_LevelUP"));
        Assert.Equal(2, PlaySave.m_Artifact[id].M_Level);
        Assert.Equal(13, PlaySave.m_Runes);
        Assert.Equal(0.2f, Game.C_TempData.Battle.m_Att_Artifact[40], 6);
        Assert.Equal(2 * cfg.UpAtt2_Vall, Game.C_TempData.Battle.m_Att_Artifact[cfg.UpAtt2_Type], 6);
        Assert.Equal("2", TextOf(item, "Art_Level"));
        JObject save = Saved("SavePlay");
        Assert.Equal(13, (double)save["m_Runes"]);
        Assert.Equal(2, (int)save["m_Artifact"][id.ToString()]["M_Level"]);
    }

    [Fact]
    public void TheLastArtifactIsTheOnlyOfferAndAMaxedOneCannotRise()
    {
        EnterCity();
        // Next run: four artifacts owned, the third one level 9, 30 runes.
        EditSave("SavePlay", json =>
        {
            json["m_Artifact"] = JObject.FromObject(new Dictionary<int, ArtfactData>
            {
                [1] = new ArtfactData(1, 1), [2] = new ArtfactData(2, 1), [3] = new ArtfactData(3, 9), [5] = new ArtfactData(5, 1),
            });
            json["m_Runes"] = 30;
            json["m_SumRunes"] = 30;
        });
        Play.Boot(Play.Data);
        Play.Click("Btn_Start");
        Play.Wait(0.1f);
        // 0.1 all damage per level: 1 + 1 + 9 + 1 levels.
        Assert.Equal(1.2, Game.C_TempData.Battle.m_Att_Artifact[40], 5);
        // With four artifacts owned the next one costs 7 runes: 30 -> 23.
        Assert.Equal("7", Play.Text("NewArtifactCost"));

        Play.Click("NewArtifact");
        Assert.Equal(23, PlaySave.m_Runes);
        // Only artifact 4 is unowned, so a single offer button shows, named after config 4.
        Assert.NotNull(Active("Btn_1"));
        Assert.Null(Active("Btn_2"));
        Assert.Null(Active("Btn_3"));
        Assert.Equal(Game.C_Localization.BulitText(Game.C_CfgData.DataCfg_Artifact[4].Name), Play.Text("Name_1"));
        Play.Click("Btn_Ok");
        Assert.Equal(1, PlaySave.m_Artifact[4].M_Level);
        Assert.Null(Active("ShowNewArtifact"));

        // Level 9 -> 10 costs 100 + 10 = 110: too much; with the runes it reaches the max.
        GameObject third = All("Artifact_Item(Clone)").Single(a => TextOf(a, "Art_Level") == "9");
        Assert.False(Child(third, "Btn_LevelUP").GetComponent<Button>().interactable);
        Click(Child(third, "Btn_LevelUP"));
        Assert.Equal(9, PlaySave.m_Artifact[3].M_Level);
        PlaySave.C_Runes_Get(100);
        Click(Child(third, "Btn_LevelUP"));
        Assert.Equal(10, PlaySave.m_Artifact[3].M_Level);
        // 30 - 7 + 100 - 110 = 13 runes left.
        Assert.Equal(13, PlaySave.m_Runes);
        Assert.False(Child(third, "Btn_LevelUP").GetComponent<Button>().interactable);
        // At max level the card shows text 51, as skills do at their max.
        Assert.Equal(Game.C_Localization.BulitText(51), TextOf(third, "Art_UpShow"));
        Click(Child(third, "Btn_LevelUP"));
        Assert.Equal(10, PlaySave.m_Artifact[3].M_Level);
    }

    // ---- 7. offline reward ------------------------------------------------------------------

    [Fact]
    public void AnHourAwayOpensTheOfflineRewardAndCollectingItAddsTheGold()
    {
        Play.Boot();
        // Set after the boot and before the start click, so entering the city sees one hour away.
        Game.C_SetData.LastLogonTime = DateTime.Now.AddHours(-1).ToString();
        Play.Click("Btn_Start");
        Play.Wait(0.1f);
        // One hero, 3600 s: one monster per 900 s; each pays 1% of a level-1 monster's 100 hp,
        // and the game's float 0.01f makes 4 x 100 x 0.01f = 3.99999.., rounded up to 4.
        Assert.Equal(Game.C_Localization.BulitText(161, new[] { "1", "0" }), Play.Text("OutDes"));
        Assert.Equal(Game.C_Localization.BulitText(162, new[] { "4" }), Play.Text("MonsterKill"));
        Assert.Equal("4", Play.Text("GoldNum"));
        double gold = World.m_Gold;
        Play.Click("Btn_Get");
        // Collecting adds exactly the 4 gold shown, and the gold is saved at once.
        Assert.Equal(gold + 4, World.m_Gold);
        Assert.Null(Active("UIBattle_OutAward(Clone)"));
        Assert.Equal(gold + 4, (double)Saved("SaveWorld")["m_Gold"]);
    }

    [Fact]
    public void TheAdRewardPaysTenTimesUnderTheGamesModeAndAMinuteIsNeeded()
    {
        // The ten-times reward checked here is expected under GameMod 2, so that value is asserted
        // first.
        Assert.Equal(2, Game.GameMod);
        Play.Boot();
        Game.C_SetData.LastLogonTime = DateTime.Now.AddHours(-1).ToString();
        Play.Click("Btn_Start");
        Play.Wait(0.1f);
        double gold = World.m_Gold;
        // Ten times the kills: 40 x 100 x 0.01f = 39.99.., rounded up to 40.
        Play.Click("Btn_AdsGet");
        Assert.Equal(gold + 40, World.m_Gold);
        Assert.Null(Active("UIBattle_OutAward(Clone)"));
        Assert.Equal(gold + 40, (double)Saved("SaveWorld")["m_Gold"]);

        Play.Boot(Play.Data);
        // 59 s is under a minute, so no reward panel opens.
        Game.C_SetData.LastLogonTime = DateTime.Now.AddSeconds(-59).ToString();
        Play.Click("Btn_Start");
        Play.Wait(0.1f);
        Assert.Null(Active("UIBattle_OutAward(Clone)"));
    }

    // ---- 8. to the maze scene ------------------------------------------------------------

    [Fact]
    public void EnterLoadsTheMazeSceneAndItsEnterLoadsItAgain()
    {
        EnterCity();
        // Kept to prove that the maze scene gets a new TempData.
        TempData city = Game.C_TempData;
        Play.Click("Btn_Enter");
        Play.Wait(0.1f);
        Assert.Equal(3, Game.C_Scene.SceneId);
        Assert.NotSame(city, Game.C_TempData);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Battle_Manager>());
        Assert.Null(Active("UIMainCity(Clone)"));
        GameObject maze = Active("UIMaze(Clone)");
        Assert.NotNull(maze);

        Play.Click("Btn_Enter");
        Play.Wait(0.1f);
        Assert.Equal(3, Game.C_Scene.SceneId);
        // Unity's overloaded == reports the old UIMaze as null once it is destroyed; the reload
        // leaves exactly one new instance.
        Assert.True(maze == null);
        Assert.Single(All("UIMaze(Clone)"));
    }

    // ---- Battle's attribute sum and rounding ---------------------------------------------

    [Fact]
    public void AttributesSumTheirFourSourcesAndRoundHalvesAwayFromZero()
    {
        EnterCity();
        Battle battle = Game.C_TempData.Battle;
        // Artifact 2 adds 0.25 gold from monsters per level.
        PlaySave.m_Artifact.Add(2, new ArtfactData(2, 2));
        // The artifact entry is added straight into the dictionary, and C_ArtifactUpData is then
        // called so the artifact table includes it.
        battle.C_ArtifactUpData();
        battle.m_Att_Hero[(int)Enum_Battle_Att.I_GoldMonster] = 1;
        battle.C_AddBuff(new BuffData(10, Enum_Battle_Att.I_GoldMonster, 0.75, 0));
        World.m_World_Att[(int)Enum_Battle_Att.I_GoldMonster] = 0.25;
        // 2 levels x 0.25 = 0.5 from the artifact, 1 from the hero, 0.75 from the buff and 0.25
        // from the world give 2.5, which rounds away from zero to 3.
        Assert.Equal(2.5, battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldMonster));
        Assert.Equal(3, battle.C_GetAtt_Int(Enum_Battle_Att.I_GoldMonster));
        World.m_World_Att[(int)Enum_Battle_Att.I_GoldMonster] = -4.75;
        // 0.5 + 1 + 0.75 - 4.75 = -2.5, which rounds away from zero to -3.
        Assert.Equal(-2.5, battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldMonster));
        Assert.Equal(-3, battle.C_GetAtt_Int(Enum_Battle_Att.I_GoldMonster));
        World.m_World_Att[(int)Enum_Battle_Att.I_GoldMonster] = -4.5;
        // 0.5 + 1 + 0.75 - 4.5 = -2.25, which is not a half, so it rounds to -2.
        Assert.Equal(-2.25, battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldMonster));
        Assert.Equal(-2, battle.C_GetAtt_Int(Enum_Battle_Att.I_GoldMonster));
        // A key outside the tables counts as 0.
        Assert.Equal(0, battle.C_GetAtt_Double(Enum_Battle_Att.End));
    }
}
