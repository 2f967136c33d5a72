/*
 * These tests check a seeded random generator, number formatting and config-table loading. The
 * random test replays draws from a saved seed and picks from weights. The formatting and table
 * tests first call Play.Boot, so they depend on shared game statics, and the table test also
 * rewrites files on disk. Test parallelization is disabled for the assembly, so no two tests touch
 * that state at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using RenroRex;
using Xunit;

public class RulesTests
{
    [Fact]
    public void SeededRandomFollowsItsSequenceAndRepeatsFromASavedSeed()
    {
        RandSeedComponent rand = new RandSeedComponent();
        rand.Seed = 12345;
        // a * seed wraps at 2^64 before the modulus.
        rand._RandUesSeed();
        Assert.Equal(49789803620336338UL, rand.Seed);
        // The whole generator state is the Seed field, so putting back this value must replay the
        // same three draws.
        ulong saved = rand.Seed;
        List<int> first = new List<int> { rand._RandUesSeed(0, 10), rand._RandUesSeed(0, 10), rand._RandUesSeed(0, 10) };
        Assert.Equal(299346044935396594UL, rand.Seed);
        rand.Seed = saved;
        Assert.Equal(first, new List<int> { rand._RandUesSeed(0, 10), rand._RandUesSeed(0, 10), rand._RandUesSeed(0, 10) });
        // Weights {10, 30, 60}: a draw of 0 picks the first item.
        rand.Seed = 0;
        Assert.Equal("a", rand._Array_RandSelet(new List<int> { 10, 30, 60 }, new List<string> { "a", "b", "c" }));
    }

    [Fact]
    public void NumbersShowWithSuffixesOrScientific()
    {
        Play.Boot();
        // 999.9 gives "999", not "1000": values below a thousand are cut down, not rounded.
        Assert.Equal("999", Function_World.ShowDoubleVal(999.9));
        Assert.Equal("12.35K", Function_World.ShowDoubleVal(12345));
        Assert.Equal("1.50M", Function_World.ShowDoubleVal(1.5e6));
        Assert.Equal("+12.50%", Function_World.ShowAttVal(Enum_Battle_Att.M_Chess, 0.125));
        // With the flag off, the same 12345 that gave "12.35K" now shows in scientific form.
        Game.C_SetData.LetterCount = false;
        Assert.Equal("1.23E+004", Function_World.ShowDoubleVal(12345));
    }

    [Fact]
    public void TablesWithWindowsLineEndsAndAClosingNewlineLoadAlikeUnderACommaCulture()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "01_Config", "CfgTable");
        var kept = new Dictionary<string, string>();
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            foreach (string name in new[] { "Cfg_Entity", "Cfg_Level" })
            {
                string file = Path.Combine(dir, name + ".txt");
                kept[file] = File.ReadAllText(file);
                // Each file is rewritten with CRLF line ends plus one more closing CRLF, and the
                // original text is kept so finally can restore it.
                File.WriteAllText(file, kept[file].Replace("\n", "\r\n") + "\r\n");
            }
            // de-DE writes decimals with a comma, so 0.2 loads only if parsing ignores the current
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            StaticData before = Game.C_CfgData;
            Play.Boot();
            // Boot has to load the tables again rather than reuse the earlier StaticData.
            Assert.NotSame(before, Game.C_CfgData);
            Assert.Equal(0.2f, Game.C_CfgData.DataCfg_Entity[1001].ViewTime);
            Assert.Equal("1#2", Game.C_CfgData.DataCfg_Level[1].Maps[4]);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            foreach (var file in kept) File.WriteAllText(file.Key, file.Value);
        }
    }
}
