/*
 * Channel keys for the game's message bus. Listeners register on a key and senders address the
 * same key, as WorldEven_Manager does with WorldEven, MazeManager and ItemMailBox. Values run
 * consecutively from UI at 0.
 */
using UnityEngine;
namespace RenroRex
{
    public enum EnumEvenKey
    {
        UI = 0,
        BattleEven = 1,
        MazeManager,
        ChessEffect,
        BattleManager,
        LevelManager,
        HeroState,
        SeletHero,
        SeletMedal,
        SeletFairy,
        Skill,
        Hero,
        HeroCostLevel,
        HeroMedalLevel,
        HeroUpData,
        NewPLayer,
        ArtfactUpData,
        ArtfactGet,
        ArtfactSelet,
        WorldMana,
        WorldLevel,
        WorldEven,
        StoryLock,
        RedTip,
        HitDamge,
        EvenPlay,
        Joystick,
        Camera,
        GameTime,
        ItemMailBox,
        ItemShow,
        ItemOpen,
        ItemUpData,
        BattleAttUpData,
        TipText,
        AttText,
        Achieve,
        TouchNotile,
        AppShopBuy,
        SetTalent,
        Ads,
        Effect,
        Damage,
        Dialogue,

        /// <summary>
        /// End follows Dialogue, so it equals 44, the number of keys before it.
        /// </summary>
        End,
    }
}
