/*
 * Holds one weapon config row: ShowEffect, HitEffect, Audio and SkillIcon integers, animation
 * types, a cooldown and counts, integer settings such as SelfTrigger, AutoDestroy and Repeat, and
 * integers named for attack events, damage, summons and triggers. CoolDown is its only float and
 * AnimType its only array.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Weapon
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public int ShowEffect { get; set; }	
		public int HitEffect { get; set; }	
		public int Audio { get; set; }	
		public int SkillIcon { get; set; }	
		public int[] AnimType { get; set; }	
		public float CoolDown { get; set; }	
		public int NumNeed { get; set; }	
		public int Num { get; set; }	
		public int SelfTrigger { get; set; }	
		public int BackNum { get; set; }	
		public int AutoDestroy { get; set; }	
		public int ShakeCamera { get; set; }	
		public int SelfFly { get; set; }	
		public int Repeat { get; set; }	
		public int NoTargetAttack { get; set; }	
		public int FireRot { get; set; }	
		public int Target { get; set; }	
		public int Attack_EvenId { get; set; }	
		public int Attack_DamageId { get; set; }	
		public int Attack_Summon { get; set; }	
		public int Summon_Entity { get; set; }	
		public int Trigger { get; set; }	
	}
}
