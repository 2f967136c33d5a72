/*
 * Holds one weapon trigger row: Cont_Battle, Cont_Carp, Cont_Self and the Cont_Type array, plus
 * Type, TriggerNum and AmmoNumRe integers.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Weapon_Trigger
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public int Cont_Battle { get; set; }	
		public int Cont_Carp { get; set; }	
		public int Cont_Self { get; set; }	
		public int[] Cont_Type { get; set; }	
		public int Type { get; set; }	
		public int TriggerNum { get; set; }	
		public int AmmoNumRe { get; set; }	
	}
}
