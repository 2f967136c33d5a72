/*
 * Holds one attack-damage config row of integer codes plus float Crit, LifeSteal and Frozen
 * values; it has settable properties only.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Attack_Damage
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public int Type { get; set; }	
		public int ShowDelay { get; set; }	
		public int ValType { get; set; }	
		public int Val { get; set; }	
		public int FlyType { get; set; }	
		public int CritFly { get; set; }	
		public float Crit { get; set; }	
		public float LifeSteal { get; set; }	
		public float Frozen { get; set; }	
	}
}
