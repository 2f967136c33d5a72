/*
 * Plays the game through its screen the way a player would, then checks the merge board, world
 * events, mail, Merlin's story, the tutorial and the return. The static World helper starts a
 * seeded world, clicks through the story and the tutorial, sends world and board messages, and
 * reads the board back from MazeBoard's children as name, number and cell. Every test class here
 * builds on that helper. Most tests call New, PastStory and PastTutorial in that order, because
 * the tutorial only opens once the story's offer has been taken. Play.Wait moves the game on, so
 * each assertion relies on the waits before it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenroRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A new world played through Merlin's story and the tutorial, and the board read the way the
/// screen shows it (each piece's Name label, its num text when shown, its cell).
/// </summary>
static class World
{
    // A new world, seeded, at Merlin's first line.
    public static void New(int seed = 1)
    {
        // Boots with no saved data, so each test starts from a fresh world.
        Play.Boot();
        // Unity's random state is seeded before Btn_Start, so the world's first random picks are
        // the same on every run with the same seed.
        UnityEngine.Random.InitState(seed);
        Play.Click("Btn_Start");
        // The game's own seeded generator is set after the start click; it gets the same number,
        // cast to ulong.
        Game.C_RandSeed.Seed = (ulong)seed;
        // Gives the story level time to open Merlin's first line before the tests read or click
        // anything.
        Play.Wait(2.5f);
    }

    // Merlin's lines clicked through (a click finishes a line, the next one goes on) and his
    // offer accepted; the heroes then walk on and the tutorial opens.
    public static void PastStory()
    {
        // Six clicks bring up the choices. StoryTests shows the first click only finishes typing
        // the first line, so fewer clicks would stop before Selet_1 exists.
        for (int i = 0; i < 6; i++) Play.Click("Btn_Panel");
        Play.Click("Selet_1");
        // The six seconds cover the heroes' walk, after which the level turns Normal and the
        // tutorial panel appears.
        Play.Wait(6);
    }

    /// <summary>
    /// Closes the tutorial's first text, makes the two swipes it asks for in its order (right, then
    /// down), then closes its last text.
    /// </summary>
    public static void PastTutorial()
    {
        // Closes the tutorial's first text, which shows the right arrow.
        Play.Click("Btn_Panel");
        Swipe(50, 0);
        Play.Wait(0.3f);
        // The down swipe only counts after the right one; the reverse order leaves the board
        // unchanged, as TutorialTakesOnlyTheSwipeItAsksFor checks.
        Swipe(0, -50);
        // Three seconds let the board settle and the tutorial's last text open before it is
        // closed.
        Play.Wait(3);
        Play.Click("Btn_Panel");
    }

    /// <summary>
    /// Drags the MazeControl object by dx, dy and runs one frame so the drag is handled. In the
    /// first move test a drag of 3 leaves the board as it was and the drag of 4 that follows moves
    /// it; every other swipe in this document uses 50.
    /// </summary>
    public static void Swipe(float dx, float dy)
    {
        UnityEngine.EventSystems.Pointer.Drag(Play.Find("MazeControl"), dx, dy);
        Program.Frames(1);
    }

    // Fires a world event the way the board, the dialogue and UIMainCity's Btn_Test do.
    // Waits out a strike, a scene move or a boss's end, during which swipes are dropped.
    public static void Settle()
    {
        // The loop waits up to 100 × 0.2 s, that is 20 s. It returns quietly if a lock is still
        // set, and the assertions after it then show the failure.
        var battle = Game.C_TempData.Battle;
        for (int i = 0; i < 100 && (battle.EffectLock || battle.MoveSceneLock || battle.BossWaitLock); i++) Play.Wait(0.2f);
    }

    /// <summary>
    /// Sends the id on the WorldEven channel under the key "WorldEven"; the tests read the effects
    /// from the save data and the screen.
    /// </summary>
    public static void Event(int id)
    {
        Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", id));
    }

    /// <summary>
    /// Sends a board message such as ChessAdd or ChessUp to the maze manager, with value as its
    /// argument.
    /// </summary>
    public static void Maze(string key, int value)
    {
        Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V(key, value));
    }

    /// <summary>
    /// Returns one entry per active child of MazeBoard that has a Name label. Flashes and other
    /// children have no label and are skipped. A piece whose num text is hidden counts as 1.
    /// </summary>
    public static List<(string name, int num, int x, int y)> Pieces()
    {
        // The entries are unnamed tuples, but the return type gives them names, so callers can
        // write p.name, p.num, p.x and p.y.
        var list = new List<(string, int, int, int)>();
        foreach (Transform c in Play.Find("MazeBoard").transform)
        {
            Transform label = c.Find("Name");
            if (!c.gameObject.activeSelf || label == null) continue;
            Text num = c.Find("num").GetComponent<Text>();
            // Cells are 200 units apart, with column and row 0 at -300. So x=100, y=-300 gives
            // (400/200, 0/200), which is cell (2,0). Rounding snaps a piece that is still sliding
            // to the nearest cell.
            Vector2 p = c.GetComponent<RectTransform>().anchoredPosition;
            list.Add((label.GetComponent<Text>().text, num.enabled ? int.Parse(num.text) : 1,
                Mathf.RoundToInt((p.x + 300) / 200), Mathf.RoundToInt((p.y + 300) / 200)));
        }
        // Sorting by column and then row keeps Board strings stable whatever the child order is.
        return list.OrderBy(p => p.Item3).ThenBy(p => p.Item4).ToList();
    }

    // "Sword2@31" = a sword showing 2 on column 3, row 1.
    public static string Board(bool walls = true) =>
        string.Join(" ", Pieces().Where(p => walls || p.name != "Wall").Select(p => p.name + p.num + "@" + p.x + p.y));

    /// <summary>
    /// Null when nothing by that path is found, which lets tests compare a missing text with
    /// Assert.Null or an expected string.
    /// </summary>
    public static string Shown(string path) => Play.Find(path)?.GetComponent<Text>().text;

    // The flashes on the board (a raised piece, a strike).
    public static List<Transform> Effects() =>
        Play.Find("MazeBoard").GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("13_Chess/MazeUI_")).ToList();

    // The numbers on the mail items, as listed.
    public static string[] MailNums() =>
        Play.Find("Mailplane").GetComponentsInChildren<Text>().Where(t => t.name == "Num").Select(t => t.text).ToArray();

    /// <summary>
    /// Every hero with Carp 1, whatever its state. Unlike the battle tests' Units, dead heroes are
    /// not filtered out.
    /// </summary>
    public static List<EntityBaseData> Heroes() =>
        Object.FindObjectsOfType<EntityBaseData>().Where(e => e.Carp == 1 && e.Type == Enum_UnitType.Hero).ToList();

    /// <summary>
    /// Shortcuts to the live world save and play save, which the game changes in place as events
    /// run.
    /// </summary>
    public static WorldSaveData W => Game.C_PlayerData._World._Data;
    public static PlaySaveData P => Game.C_PlayerData._Play._Data;
}

/// <summary>
/// Swipe behaviour on the board: sliding, merging, caps, walls and new pieces.
/// </summary>
public class BoardMoveTests
{
    [Fact]
    public void SwipeMovesEveryPieceOneCellMergesAndBringsNewPiecesInOnTheOppositeEdge()
    {
        World.New();
        World.PastStory();
        // Closes the tutorial's first text. The tutorial then only takes a right swipe, which is
        // the one made here.
        Play.Click("Btn_Panel");
        // Seed 1 always starts with swords at (2,1) and (3,1) and the knight at (3,0).
        Assert.Equal("Sword1@21 Knight1@30 Sword1@31", World.Board(false));

        // A drag of 3 is too short to count as a swipe.
        World.Swipe(3, 0);
        Play.Wait(0.3f);
        Assert.Equal("Sword1@21 Knight1@30 Sword1@31", World.Board(false));

        World.Swipe(4, 0);
        // At 0.1 s the slide is still going, so the count stays at the three starting pieces.
        Play.Wait(0.1f);
        // Still sliding: no piece has come in and the two swords have not merged yet.
        Assert.Equal(3, World.Pieces().Count(p => p.name != "Wall"));
        Play.Wait(0.2f);
        var pieces = World.Pieces().Where(p => p.name != "Wall").ToList();
        // The sword from column 2 merges into the one at the right edge: 1 + 1 = 2 at (3,1). The
        // knight at (3,0) is already at the edge and stays put.
        Assert.Contains(("Sword", 2, 3, 1), pieces);
        Assert.Contains(("Knight", 1, 3, 0), pieces);
        // Anything outside the right edge's two rows is new. One or two pieces come in, all in
        // column 0, the edge opposite a right swipe.
        var comeIn = pieces.Where(p => !(p.x == 3 && p.y <= 1)).ToList();
        Assert.InRange(comeIn.Count, 1, 2);
        Assert.All(comeIn, p => Assert.Equal(0, p.x));
    }

    [Fact]
    public void EqualPiecesAddUpToTheirCap()
    {
        World.New();
        World.PastStory();
        Play.Click("Btn_Panel");
        // The cap comes from the battle attribute M_SwordMax, so the test follows whatever the
        // config sets.
        int cap = Game.C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.M_SwordMax);
        // Each sharpening raises one sword by its base, never past the cap.
        for (int i = 0; i < 60; i++) World.Event(107);
        // Sixty sharpenings are more than enough to bring both swords to the cap.
        Assert.Equal("Sword" + cap + "@21 Knight1@30 Sword" + cap + "@31", World.Board(false));

        World.Swipe(50, 0);
        Play.Wait(0.3f);
        Assert.Contains(("Sword", cap, 3, 1), World.Pieces());
        // New pieces enter at column 0. A single sword outside column 0 therefore means the two
        // capped swords became one, at the cap (cap + cap is held at cap).
        Assert.Single(World.Pieces(), p => p.name == "Sword" && p.x > 0);
    }

    [Fact]
    public void WallsStayPutAndPiecesNeverShareACell()
    {
        // Seed 3 is used here, and the ChessAdd message below leaves exactly one wall on the
        // board, which Single requires.
        World.New(3);
        World.PastStory();
        World.PastTutorial();
        World.Maze("ChessAdd", 5);
        var wall = World.Pieces().Single(p => p.name == "Wall");
        // Six swipes that go round all four directions and then repeat two, so the wall meets
        // pieces pushed from every side.
        foreach (var (dx, dy) in new[] { (50, 0), (0, 50), (-50, 0), (0, -50), (50, 0), (0, 50) })
        {
            World.Swipe(dx, dy);
            Play.Wait(0.3f);
            World.Settle();
            var pieces = World.Pieces();
            // Counting distinct cells catches two pieces drawn on one cell.
            Assert.Equal(pieces.Count, pieces.Select(p => (p.x, p.y)).Distinct().Count());
            // The whole tuple must match, so the wall keeps both its cell and its number.
            Assert.Contains(wall, pieces);
        }
    }
}

/// <summary>
/// A merge into a knight makes heroes strike, the board locks while they do, and a fairy reaching a
/// knight sends its world event.
/// </summary>
public class BoardAttackTests
{
    [Fact]
    public void SwordIntoTheKnightMakesTheChosenHeroesStrikeAndTheBoardWaitsForTheLast()
    {
        World.New();
        World.PastStory();
        Play.Click("Btn_Panel");
        // The knight piece at 2 sends two heroes: Arthur and Merlin.
        World.Maze("ChessUp", 1);
        Assert.Contains(("Knight", 2, 3, 0), World.Pieces());
        // The tutorial's asked right swipe, which also merges the swords onto (3,1) above the
        // knight.
        World.Swipe(50, 0);
        Play.Wait(0.3f);
        var locked = new List<bool>();
        // Records EffectLock at each HeroHitFinish, so the order in which the lock is released can
        // be checked.
        Game.C_MsgEvent.AddMsgListener(EnumEvenKey.HeroState, p =>
        {
            if (p.Key == "HeroHitFinish") locked.Add(Game.C_TempData.Battle.EffectLock);
        });

        // A down swipe drives the sword at (3,1) into the knight at (3,0), and the knight is used
        // up.
        World.Swipe(0, -50);
        Play.Wait(0.3f);
        Assert.DoesNotContain(World.Pieces(), p => p.x == 3 && p.y == 0);
        Assert.True(Game.C_TempData.Battle.EffectLock);
        var heroes = World.Heroes();
        // The two heroes sent are ids 1 and 11, the only followers after the story.
        Assert.Equal(new[] { 1, 11 }, heroes.Select(h => h.Hero_ID_OrType).OrderBy(i => i));
        Assert.All(heroes, h => Assert.True(h.M_SkillWeapon[0].Work));
        // While the heroes strike, a swipe does nothing.
        string board = World.Board(false);
        World.Swipe(50, 0);
        Play.Wait(0.3f);
        Assert.Equal(board, World.Board(false));

        // Waits up to 10 s for both heroes to finish.
        for (int i = 0; i < 50 && locked.Count < 2; i++) Play.Wait(0.2f);
        // The lock is still set when the first hero finishes and clear only after the second, so
        // the board stays locked until the last strike.
        Assert.Equal(new[] { true, false }, locked);
        Assert.All(heroes, h => Assert.False(h.M_SkillWeapon[0].Work));
        // The flashes outlast the lock; after 0.6 s they are gone and a swipe changes the board
        // again.
        Play.Wait(0.6f);
        Assert.Empty(World.Effects());
        World.Swipe(50, 0);
        Play.Wait(0.3f);
        Assert.NotEqual(board, World.Board(false));
    }

    [Fact]
    public void FairyIntoAKnightSendsItsWorldEventAndTheKnightStays()
    {
        // Seed 4, after story and tutorial, gives a board on which the path below brings the fairy
        // to a knight within 20 swipes.
        World.New(4);
        World.PastStory();
        World.PastTutorial();
        var events = new List<int>();
        Game.C_MsgEvent.AddMsgListener(EnumEvenKey.WorldEven, p => events.Add((int)p.Values));
        // Three minutes of play make the next new piece a fairy.
        for (int i = 0; i < 3; i++) Game.C_MsgEvent.SendMessage(EnumEvenKey.GameTime, new EvenK_V("UpDataTime", 0));
        // The up swipe brings the new pieces in, the fairy among them.
        World.Swipe(0, 50);
        Play.Wait(0.3f);
        Assert.Single(World.Pieces(), p => p.name == "Fairy");

        // Swipes that bring the fairy toward the nearest knight, around other pieces.
        (int x, int y) knight = (-1, -1);
        // Steps until event 100 arrives, at most 20 swipes.
        for (int i = 0; i < 20 && !events.Contains(100); i++)
        {
            var pieces = World.Pieces();
            var f = pieces.Single(p => p.name == "Fairy");
            var ways = new List<(int dx, int dy)> { (1, 0), (0, 1), (-1, 0), (0, -1) };
            if (pieces.Any(p => p.name == "Knight"))
            {
                var k = pieces.Where(p => p.name == "Knight").OrderBy(p => Mathf.Abs(p.x - f.x) + Mathf.Abs(p.y - f.y)).First();
                // Keeps only the directions that shorten the distance to the nearest knight along
                // x or y. With no knight left, all four stay.
                ways = ways.Where(w => w.dx * (k.x - f.x) > 0 || w.dy * (k.y - f.y) > 0).ToList();
            }
            // false sorts before true, so a direction whose next cell is empty or holds a knight
            // wins. OrderBy is stable, so ties keep the order right, up, left, down.
            var (dx, dy) = ways.OrderBy(w => pieces.Any(p => p.x == f.x + w.dx && p.y == f.y + w.dy && p.name != "Knight")).First();
            knight = (f.x + dx, f.y + dy);
            World.Swipe(dx * 50, dy * 50);
            Play.Wait(0.3f);
            // Event 100 can open the fairy offer; Btn_Exit closes it without sending the offer's
            // event, so the loop's count of 100s stays clean.
            if (Play.Find("UIBattle_SeletFairy(Clone)") != null) Play.Click("Btn_Exit");
            World.Settle();
        }
        // Exactly one event 100 came, so the fairy hit a knight once and was used up.
        Assert.Equal(new[] { 100 }, events.Where(e => e == 100));
        Assert.DoesNotContain(World.Pieces(), p => p.name == "Fairy");
        Assert.Contains(World.Pieces(), p => p.name == "Knight" && (p.x, p.y) == knight);
    }
}

/// <summary>
/// Each world event id checked by its effect on the save data, the board or the screen.
/// </summary>
public class WorldEventTests
{
    [Fact]
    public void FairyOfferIsTakenWithOkThroughTheAdsAndDeclinedWithExit()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        var sent = new List<int>();
        int fairy = 0;
        Game.C_MsgEvent.AddMsgListener(EnumEvenKey.WorldEven, p => sent.Add((int)p.Values));
        // fairy holds the offer id chosen by the last event 100; it stays 0 until an offer is
        // made.
        Game.C_MsgEvent.AddMsgListener(EnumEvenKey.SeletFairy, p => fairy = (int)p.Values);
        // Exit is tried first and OK second, so the OK case starts from a closed panel.
        foreach (string button in new[] { "Btn_Exit", "Btn_OK" })
        {
            fairy = 0;
            // Sends event 100 up to 20 times until an offer is chosen.
            for (int i = 0; i < 20 && fairy == 0; i++) World.Event(100);
            Cfg_SeletFairy cfg = Game.C_CfgData.DataCfg_SeletFairy[fairy];
            // The offer's text is built with the gold that C_Gold_Get gives for a base of 500 with
            // these flags, formatted by ShowDoubleVal.
            string gold = Function_World.ShowDoubleVal(World.W.C_Gold_Get(500, true, false));
            Assert.Equal(Game.C_Localization.BulitText(cfg.Das, new[] { gold }), World.Shown("UIBattle_SeletFairy(Clone)/Das"));
            sent.Clear();
            Play.Click(button);
            Assert.Null(Play.Find("UIBattle_SeletFairy(Clone)"));
            // Only the first event sent after the click is compared. OK must send the offer's
            // WorldEvenId; Exit must send nothing.
            Assert.Equal(button == "Btn_OK" ? new[] { cfg.WorldEvenId } : new int[0], sent.Take(1));
        }
        Assert.Equal(2, Game.GameMod);

        // Offer 19 opens the hall of heroes up to hero 12.
        void Offer(int id)
        {
            // Up to 1000 tries, closing any open offer before each new event 100, until offer id
            // is picked. The last offer is left open for the caller's click.
            for (int i = 0; i < 1000 && fairy != id; i++)
            {
                if (Play.Find("UIBattle_SeletFairy(Clone)") != null) Play.Click("Btn_Exit");
                World.Event(100);
            }
        }
        Offer(19);
        Play.Click("Btn_OK");
        Assert.Equal(12, World.P.m_HeroGetId);
        // Offer 17, from level 4, opens the return over it, and the offer closes under it.
        Game.C_PlayerData._World._Data.m_Level.m_Id = 4;
        Offer(17);
        Play.Click("Btn_OK");
        Assert.Null(Play.Find("UIBattle_SeletFairy(Clone)"));
        Assert.NotNull(Play.Find("UIBattle_GoBack(Clone)/Btn_Start"));
        // The return pauses the battle while it is open.
        Assert.True(Game.C_TempData.Battle.Pause);
    }

    [Fact]
    public void CurrencyEventsAddGemsGoldAndRunesAndManaStaysAtItsMax()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // Expected gold is the current amount plus one C_Gold_Get amount at base 500, which is
        // what one of these four events pays.
        double gold = World.W.m_Gold + World.W.C_Gold_Get(500, true, false);
        World.Event(101);
        World.Event(102);
        World.Event(104);
        World.Event(103);
        // The wait lets the shown counters catch up with the save values before Gem_Val and
        // ManaNum are read.
        Play.Wait(0.6f);
        Assert.Equal(gold, World.W.m_Gold, 3);
        Assert.Equal(10, World.P.m_Gem);
        Assert.Equal("10", World.Shown("Gem_Val"));
        Assert.Equal(2, World.P.m_Runes);
        Assert.Equal(100, World.W.m_Mana);
        Assert.Equal("100/100", World.Shown("ManaNum"));
    }

    [Fact]
    public void ChanceEventsSometimesFallBackToTheirOwnEmptyType()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        int paid = 0;
        // Twenty tries of event 116 with the fixed seed; each counts as paid if gold rose.
        for (int i = 0; i < 20; i++)
        {
            double gold = World.W.m_Gold;
            World.Event(116);
            if (World.W.m_Gold > gold) paid++;
        }
        // Between 1 and 19 paid means that, over the 20 tries, the event both paid and fell back
        // to its empty type.
        Assert.InRange(paid, 1, 19);
    }

    [Fact]
    public void HeroAndAttributeEventsLevelAHeroWakeTrueFormsAndRaiseIncome()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // Sum of follower levels before the events, so the rise can be measured whatever the
        // starting levels are.
        int levels = World.W.m_Follow.Values.Sum(h => h.M_Level);
        double gold = World.W.C_Gold_Get(100000, true, false);
        World.Event(110);
        World.Event(113);
        World.Event(111);
        // One of these events levels a hero by 1 to 3 levels.
        Assert.InRange(World.W.m_Follow.Values.Sum(h => h.M_Level) - levels, 1, 3);
        // Only one follower is above level 1, so the levels all went to one hero, and the hero
        // panel must show that level.
        var leveled = World.W.m_Follow.Values.Single(h => h.M_Level > 1);
        Assert.Contains(Play.Find("HeroPlane").GetComponentsInChildren<Text>(), t => t.name == "Hero_Level" && t.text == leveled.M_Level.ToString());
        // The followers' entity ids change to their 1101 and 1111 forms.
        Assert.Equal(1101, World.W.m_Follow[1].GetHeroEnity());
        Assert.Equal(1111, World.W.m_Follow[11].GetHeroEnity());
        // The same 100000 base now pays 10% more.
        Assert.Equal(gold * 1.1, World.W.C_Gold_Get(100000, true, false), 3);
    }

    [Fact]
    public void BoardEventsAddLoseAndRaisePieces()
    {
        World.New();
        World.PastStory();
        Play.Click("Btn_Panel");
        World.Event(105);
        Assert.Single(World.Pieces(), p => p.name == "Bless");
        // ChessAdd puts a wall on the board for event 106 to remove.
        World.Maze("ChessAdd", 5);
        World.Event(106);
        Assert.DoesNotContain(World.Pieces(), p => p.name == "Wall");
        World.Event(107);
        Assert.Single(World.Pieces(), p => p.name == "Sword" && p.num == 2);
        // Sum of all shown numbers, walls included, before event 108 raises some piece.
        int sum = World.Pieces().Sum(p => p.num);
        World.Event(108);
        // Event 108 raises the numbers by 1 to 3 in total.
        Assert.InRange(World.Pieces().Sum(p => p.num) - sum, 1, 3);
        // Each change flashes on its cell for a moment.
        Assert.NotEmpty(World.Effects());
        Play.Wait(1);
        Assert.Empty(World.Effects());
    }

    [Fact]
    public void BossTimeEventAddsSecondsOnlyWhileABossIsFought()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        Text boss = Play.Find("BossTime").GetComponent<Text>();
        // Waits up to 50 s until the boss timer is hidden, that is until no boss is being fought.
        for (int i = 0; i < 100 && boss.enabled; i++) Play.Wait(0.5f);
        string shown = boss.text;
        World.Event(109);
        Play.Wait(0.1f);
        // With no boss, event 109 leaves the timer text as it was.
        Assert.Equal(shown, boss.text);
        // Waits up to 50 s for a boss fight, when the timer is shown again.
        for (int i = 0; i < 100 && !boss.enabled; i++) Play.Wait(0.5f);
        // The timer is parsed with the invariant culture, so a dot is the decimal mark on any
        // machine.
        float left = float.Parse(boss.text, System.Globalization.CultureInfo.InvariantCulture);
        World.Event(109);
        Play.Wait(0.1f);
        // Event 109 adds 10 s; the range allows for the 0.1 s countdown during the wait and for
        // rounding.
        Assert.InRange(float.Parse(boss.text, System.Globalization.CultureInfo.InvariantCulture) - left, 9.75f, 10.05f);
    }

    [Fact]
    public void MailEventsStopAtTheirCaps()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // Far more mails are sent than the caps allow: 50 medals, 12 hero mails and 2 grails.
        for (int i = 0; i < 50; i++) World.Event(10000);
        for (int i = 0; i < 12; i++) World.Event(10001);
        World.Event(10002);
        World.Event(10002);
        // The follower limit comes from setting row 12.
        int max = Game.C_CfgData.DataCfg_Setting[12].Val;
        // Medals, on heroes and in the mail, stay below what a full band of heroes takes:
        // max * (max - 1) / 2; hero mail and followers together reach the most followers.
        Assert.Equal(max * (max - 1) / 2 - 1, World.W.m_MailBox[3]);
        Assert.Equal(max - World.W.m_Follow.Count, World.W.m_MailBox[4]);
        Assert.Equal(1, World.W.m_MailBox[5]);
        // With the 44, 8 and 1 shown, max is 10 with two followers: 10 × 9 / 2 − 1 = 44 medals, 10
        // − 2 = 8 hero mails, and grail mail stays at 1.
        Assert.Equal(new[] { "44", "8", "1" }, World.MailNums());
    }

    [Fact]
    public void GoBackEventPausesTheBattleAndOffersNotNowOnlyWithTheGrail()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // Without the grail, the return opens with no Btn_Pass, so it cannot be declined.
        World.Event(115);
        Assert.True(Game.C_TempData.Battle.Pause);
        Assert.NotNull(Play.Find("UIBattle_GoBack(Clone)/Btn_Start"));
        Assert.Null(Play.Find("Btn_Pass"));
    }
}

/// <summary>
/// Opening mail items and what each kind does.
/// </summary>
public class MailTests
{
    [Fact]
    public void HeroMailLetsThePlayerPickAFollowerWhoJoinsTheBattle()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        World.Event(10001);
        Assert.Equal(new[] { "1" }, World.MailNums());
        // Opening hero mail pauses the battle until a hero is picked.
        Play.Click("Btn_Item");
        Assert.True(Game.C_TempData.Battle.Pause);
        // The three offered names must differ and leave out the current followers, Arthur and
        // Merlin.
        var offered = new[] { "HeroName_1", "HeroName_2", "HeroName_3" }.Select(World.Shown).ToList();
        Assert.Equal(3, offered.Distinct().Count());
        Assert.DoesNotContain("Arthur", offered);
        Assert.DoesNotContain("Merlin", offered);
        Play.Click("Btn_Hero_2");
        // Finds the picked hero's id by matching its localized name among hero ids 1 to 10.
        int picked = Enumerable.Range(1, 10).Single(id => Game.C_Localization.BulitText(Game.C_CfgData.DataCfg_Hero[id].Name) == offered[1]);
        Assert.Equal(Game.C_Localization.BulitText(Game.C_CfgData.DataCfg_Hero[picked].Des), World.Shown("HeroDes"));

        Play.Click("Btn_Ok");
        Play.Wait(0.5f);
        Assert.False(Game.C_TempData.Battle.Pause);
        Assert.Null(Play.Find("UIBattle_SeletHero(Clone)"));
        // Mailbox key 4 holds hero mail, as MailEventsStopAtTheirCaps counts; taking the last one
        // removes the key.
        Assert.False(World.W.m_MailBox.ContainsKey(4));
        Assert.Empty(World.MailNums());
        Assert.Contains(World.Heroes(), h => h.Hero_ID_OrType == picked);
        Assert.Contains(Play.Find("HeroPlane").GetComponentsInChildren<Text>(), t => t.name == "Hero_Name" && t.text == offered[1]);
    }

    [Fact]
    public void MedalAndGrailMailAreRevealedWithShow()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // A single medal: the two followers can take one, so it is handed out.
        World.Event(10000);
        Play.Click("Btn_Item");
        Assert.Single(Play.Find("Showplane").GetComponentsInChildren<UI_ShowItem_Item>());
        Assert.Null(Play.Find("ItemAdd"));
        // The first Show reveals who gets the medal; the second closes the show panel.
        Play.Click("Btn_Show");
        // Two followers take one medal; it goes to Arthur, the first.
        Assert.Equal("Arthur", World.Shown("ItemAdd/Name"));
        Assert.Equal(1, World.W.m_Follow[1].M_Medal);
        Assert.Equal("1/1", World.Shown("Medal"));
        Play.Click("Btn_Show");
        Assert.Null(Play.Find("Btn_Show"));
        Assert.Null(Play.Find("Showplane"));

        // The grail mail is opened the same way: Item, then Show twice.
        World.Event(10002);
        Play.Click("Btn_Item");
        Play.Click("Btn_Show");
        Play.Click("Btn_Show");
        Assert.True(World.W.m_Grail);
        Assert.Empty(World.W.m_MailBox);
        Assert.True(Play.Find("SkillGrail_Item(Clone)/Btn_Icon").GetComponent<Button>().interactable);
        // The grail and the empty mailbox are written to SaveWorld.json straight away.
        Assert.Contains("\"m_Grail\":true", File.ReadAllText(Path.Combine(Play.Data, "SaveWorld.json")));
        Assert.Empty(Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Play.Data, "SaveWorld.json")))["m_MailBox"]);
    }

    [Fact]
    public void AMedalTheHeroesCannotTakeYetStaysInTheMail()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        // Two medals with two followers: only one can be taken, so tip 312 appears and the other
        // stays in the mail.
        World.Event(10000);
        World.Event(10000);
        Play.Click("Btn_Item");
        Assert.Single(Play.Find("Showplane").GetComponentsInChildren<UI_ShowItem_Item>());
        Assert.Equal(Game.C_Localization.BulitText(312), World.Shown("14_UIText/Text_Tip"));
        Play.Click("Btn_Show");
        Play.Click("Btn_Show");
        Assert.Equal(1, World.W.m_MailBox[3]);
        Assert.Equal(new[] { "1" }, World.MailNums());
    }
}

/// <summary>
/// Merlin's story level, its choices and the tutorial after it.
/// </summary>
public class StoryTests
{
    [Fact]
    public void MerlinTalksOnTheStoryLevelAndJoinsWhenWelcomed()
    {
        World.New();
        // A new world starts on the story level; Stroy is the enum's own spelling.
        Assert.Equal(Enum_Level_Type.Stroy, World.W.m_Level.m_Type);
        Assert.Equal("Merlin", World.Shown("NamePlane/Name"));
        string line = Game.C_Localization.BulitText(7111);
        // The line is typed out, so at first the text is a shorter start of the full line.
        Assert.StartsWith(World.Shown("Panel/Das"), line);
        Assert.NotEqual(line, World.Shown("Panel/Das"));
        Play.Click("Btn_Panel");
        Assert.Equal(line, World.Shown("Panel/Das"));
        Play.Click("Btn_Panel");
        Assert.Equal("Arthur", World.Shown("NamePlane/Name"));
        Play.Click("Btn_Panel");
        Play.Click("Btn_Panel");
        Play.Click("Btn_Panel");
        // The choice panel has only two choices, so Selet_3 is not found.
        Assert.Null(Play.Find("Selet_3"));
        Assert.Equal("Welcome, Merlin!", World.Shown("Selet_1/Selet_Das_1"));
        // The grove's hermit speaks up in a floating tip that fades after three seconds.
        for (int i = 0; i < 50 && Object.FindObjectOfType<TipDialogueItem>() == null; i++) Play.Wait(0.2f);
        TipDialogueItem tip = Object.FindObjectOfType<TipDialogueItem>();
        Assert.Equal("Hermit", World.Shown("DialogueCanvas(Clone)/Name"));
        Assert.Equal(Game.C_Localization.BulitText(7116), World.Shown("DialogueCanvas(Clone)/Das"));
        Play.Wait(3.1f);
        // Unity's == treats a destroyed object as null, so this checks the tip was removed after
        // three seconds.
        Assert.True(tip == null);

        Play.Click("Selet_1");
        Assert.Null(Play.Find("UIBattle_Dialogue(Clone)"));
        Assert.Equal(new[] { 1, 11 }, World.W.m_Follow.Keys.OrderBy(k => k));
        Assert.Null(Play.Find("Lock_1"));
        // Story 1001 is recorded, which is what StartCity in the battle tests sets to skip this
        // level.
        Assert.Contains(1001, World.P.m_Story);
        Play.Wait(6);
        // After the six second walk the story level becomes a normal level.
        Assert.Equal(Enum_Level_Type.Normal, World.W.m_Level.m_Type);
        Assert.Contains(World.Heroes(), h => h.Hero_ID_OrType == 11);
        Assert.Empty(Object.FindObjectsOfType<TipDialogueItem>());
    }

    [Fact]
    public void AskingMoreFirstLeadsToMerlinsPitchAndTheSameWelcome()
    {
        World.New();
        for (int i = 0; i < 6; i++) Play.Click("Btn_Panel");
        Play.Click("Selet_2");
        Play.Click("Btn_Panel");
        Assert.Equal(Game.C_Localization.BulitText(7115), World.Shown("Panel/Das"));
        Assert.Null(Play.Find("Selet_2"));
        Play.Click("Selet_1");
        Assert.Contains(11, World.W.m_Follow.Keys);
    }

    [Fact]
    public void TutorialTakesOnlyTheSwipeItAsksForAndIsNotShownAgain()
    {
        World.New();
        World.PastStory();
        Assert.Equal(Game.C_Localization.BulitText(7101), World.Shown("UIBattle_NewPlayer(Clone)/Das"));
        // Closing the first text leaves only the swipe panel with the right arrow.
        Play.Click("Btn_Panel");
        Assert.Null(Play.Find("UIBattle_NewPlayer(Clone)/Btn_Panel"));
        Assert.NotNull(Play.Find("ShowImage_Right"));
        string board = World.Board();
        // A down swipe before the asked right swipe leaves the board unchanged.
        World.Swipe(0, -50);
        Play.Wait(0.3f);
        Assert.Equal(board, World.Board());
        World.Swipe(50, 0);
        Play.Wait(0.3f);
        Assert.NotNull(Play.Find("ShowImage_Down"));
        board = World.Board();
        // Once the right swipe is done, only down is taken; another right changes nothing.
        World.Swipe(50, 0);
        Play.Wait(0.3f);
        Assert.Equal(board, World.Board());
        World.Swipe(0, -50);
        Play.Wait(3);
        Assert.Equal(Game.C_Localization.BulitText(7104), World.Shown("UIBattle_NewPlayer(Clone)/Das"));
        Play.Click("Btn_Panel");
        Assert.Null(Play.Find("UIBattle_NewPlayer(Clone)"));

        // Restarting from the saved files shows that finishing the tutorial was saved: the list is
        // empty and the panel does not come back.
        Play.Boot(Play.Data);
        Play.Click("Btn_Start");
        Play.Wait(3);
        Assert.Empty(World.P.m_NewPlayer);
        Assert.Null(Play.Find("UIBattle_NewPlayer(Clone)"));
    }
}

/// <summary>
/// The grail's return: its runes, the new world it starts, and declining it.
/// </summary>
public class PrestigeTests
{
    [Fact]
    public void GrailOpensTheReturnWhichGrantsRunesAndStartsANewWorld()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        Button grail = Play.Find("SkillGrail_Item(Clone)/Btn_Icon").GetComponent<Button>();
        // The grail skill stays disabled until the grail is taken from the mail.
        Assert.False(grail.interactable);
        World.Event(10002);
        Play.Click("Btn_Item");
        Play.Click("Btn_Show");
        Play.Click("Btn_Show");

        Play.Click("SkillGrail_Item(Clone)/Btn_Icon");
        // The runes shown on the return panel are the value GoBackRunes gives at that moment.
        double runes = Function_World.GoBackRunes();
        Assert.Equal(Function_World.ShowDoubleVal(runes, true), World.Shown("RunesNum"));
        // Starting the return grants the runes, counts one return for this world id, and resets
        // the world to level 1 with Arthur alone.
        Play.Click("Btn_Start");
        Play.Wait(3);
        Assert.Equal(runes, World.P.m_Runes);
        Assert.Equal(1, World.P.m_Return[World.W.m_WorldId]);
        Assert.False(World.W.m_Grail);
        Assert.Equal(new[] { 1 }, World.W.m_Follow.Keys);
        Assert.Equal(1, World.W.m_Level.m_Id);
        Assert.Equal("1", World.Shown("Level_Val"));
        Assert.Equal(Function_World.ShowDoubleVal(runes), World.Shown("UIMainCity_4_Artifact(Clone)/Runes"));
        // The new world has no story on level 1 and no tutorial: its board starts with three pieces.
        Assert.Null(Play.Find("UIBattle_Dialogue(Clone)/Panel"));
        // A returned world starts with three board pieces, since it has no story or tutorial to go
        // through.
        Assert.Equal(3, World.Pieces().Count(p => p.name != "Wall"));
        Assert.DoesNotContain("\"m_Grail\":true", File.ReadAllText(Path.Combine(Play.Data, "SaveWorld.json")));
    }

    [Fact]
    public void NotNowClosesTheReturnAndKeepsTheWorld()
    {
        World.New();
        World.PastStory();
        World.PastTutorial();
        World.Event(10002);
        Play.Click("Btn_Item");
        Play.Click("Btn_Show");
        Play.Click("Btn_Show");
        Play.Click("SkillGrail_Item(Clone)/Btn_Icon");
        // Btn_Pass closes the return and keeps the grail, the followers and zero runes.
        Play.Click("Btn_Pass");
        Assert.Null(Play.Find("UIBattle_GoBack(Clone)"));
        Play.Wait(1);
        Assert.True(World.W.m_Grail);
        Assert.Equal(0, World.P.m_Runes);
        Assert.Equal(new[] { 1, 11 }, World.W.m_Follow.Keys.OrderBy(k => k));
        // Holding the grail, the fairy's return offer can be declined too, and the battle goes on.
        World.Event(115);
        Assert.True(Game.C_TempData.Battle.Pause);
        Play.Click("Btn_Pass");
        Assert.Null(Play.Find("UIBattle_GoBack(Clone)"));
        Assert.False(Game.C_TempData.Battle.Pause);
    }
}
