/*
 * Holds one weapon targeting row: AttackRange, a TargetSelet setting, and Cont_Carp, Cont_Self and
 * the Cont_Type array.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Weapon_Target
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public int AttackRange { get; set; }	
		public int Dialogue  { get; set; }	
		public int TargetSelet { get; set; }	
		public int Cont_Carp { get; set; }	
		public int Cont_Self { get; set; }	
		public int[] Cont_Type { get; set; }	
	}
}
