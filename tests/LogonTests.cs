/*
 * xUnit tests of the logon screen, driven through the Play helper: it boots the game, clicks
 * objects by name, reads label text back and checks the result against the Game components. Each
 * test begins with a fresh Play.Boot(). A later Play.Boot(Play.Data) reuses the same data folder,
 * so the checks after it see only what the earlier run wrote to disk.
 */
using System.IO;
using RenroRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogonTests
{
    [Fact]
    public void StartShowsTheLogonWithItsMusic()
    {
        Play.Boot();
        Assert.Equal(1, Game.C_Scene.SceneId);
        Assert.NotNull(Play.Find("Btn_Start"));
        Assert.NotNull(Play.Find("Btn_Setting"));
        Assert.NotNull(Play.Find("Btn_Record"));
        AudioSource music = Game.C_Audio.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("Bgm_Main_1", music.clip.name);
        // A new install has music off.
        Assert.Equal(0f, music.volume);
    }

    [Fact]
    public void SettingsFlipAndAreKeptForTheNextRun()
    {
        Play.Boot();
        Play.Click("Btn_Setting");
        // Item 01's button is not interactable before the clicks and is interactable after the
        // clicks on items 01 and 04, so these two assertions pin that change.
        Assert.False(Play.Find("Btn_Item_01").GetComponent<Button>().interactable);
        Play.Click("Btn_Item_01");
        Play.Click("Btn_Item_04");
        Assert.True(Play.Find("Btn_Item_01").GetComponent<Button>().interactable);
        Assert.Equal(1f, Game.C_Audio.MusicVolume);
        Assert.Equal(Game.C_Localization.BulitText(521), Play.Text("Label_04"));
        Play.Click("Btn_Closed");
        Assert.Null(Play.Find("Btn_Closed"));

        // Booting again from Play.Data makes the checks below read the settings the first run
        // saved, not the values still held in memory.
        Play.Boot(Play.Data);
        Assert.True(Game.C_SetData.Music);
        Assert.False(Game.C_SetData.NormalDamageShow);
        Assert.Equal(1f, Game.C_Audio.MusicVolume);
    }

    [Fact]
    public void RecordResetsSettingsAndDeletesTheSaves()
    {
        Play.Boot();
        Play.Click("Btn_Setting");
        Play.Click("Btn_Item_00");
        Play.Click("Btn_Closed");
        Play.Click("Btn_Start");
        Play.Wait(1);
        Assert.True(File.Exists(Path.Combine(Play.Data, "SavePlay.json")));
        Assert.True(File.Exists(Path.Combine(Play.Data, "SaveWorld.json")));

        // After this reboot Sound is expected to be off, as the earlier Item_00 click left it, so
        // the Record click's reset back to true can be seen.
        Play.Boot(Play.Data);
        Assert.False(Game.C_SetData.Sound);
        Play.Click("Btn_Record");
        Assert.True(Game.C_SetData.Sound);
        Assert.False(File.Exists(Path.Combine(Play.Data, "SavePlay.json")));
        Assert.False(File.Exists(Path.Combine(Play.Data, "SaveWorld.json")));
    }
}
