/*
 * Holds one entity config row, the widest in this set: a prefab name, size, view and ray ranges,
 * sleep, shield and HP settings, tracking and movement speeds, and weapon settings. Integer arrays
 * such as SubEntity, DeadEntity and Weapon_Skill let one row list several values. Text-like fields
 * such as TipName and TipDas are integers rather than strings. The class has settable properties
 * only and no behaviour.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Entity
	{
		public int Id { get; set; }	
		public int Type { get; set; }	
		public string Prefab { get; set; }	
		public int Class { get; set; }	
		public float Size { get; set; }	
		public float ViewRange { get; set; }	
		public float ViewTime { get; set; }	
		public int TypeRange { get; set; }	
		public float RayX { get; set; }	
		public float RayRange { get; set; }	
		public int[] SubEntity { get; set; }	
		public int[] DeadEntity { get; set; }	
		public int Sleep { get; set; }	
		public int MountMaster { get; set; }	
		public int DeadDrop { get; set; }	
		public float SleepWeapon { get; set; }	
		public int Redeem { get; set; }	
		public int Divine { get; set; }	
		public int Shield { get; set; }	
		public int NoShowHp   { get; set; }	
		public int HP { get; set; }	
		public int Dialogue { get; set; }	
		public int TipName     { get; set; }	
		public int TipDas { get; set; }	
		public float Life { get; set; }	
		public int RotSpeed { get; set; }	
		public int JumpSpeed { get; set; }	
		public int TrackSpeed   { get; set; }	
		public float TrackStartTime { get; set; }	
		public float TrackTime { get; set; }	
		public int PathFind { get; set; }	
		public int TargetMove { get; set; }	
		public int MoveType { get; set; }	
		public int Speed { get; set; }	
		public int Weapon_Trigger   { get; set; }	
		public int[] Weapon_Skill { get; set; }	
		public int Weapon_Base { get; set; }	
	}
}
