/*
 * Holds one hero config row; damage and cost each pair a double Val with a float Arg, and Icon,
 * HeroSkill and Enity are integer arrays.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Hero
	{
		public int Id { get; set; }	
		public int Name { get; set; }	
		public int Des { get; set; }	
		public int HeroClass { get; set; }	
		public double Damage_Val { get; set; }	
		public float Damage_Arg { get; set; }	
		public double Cost_Val { get; set; }	
		public float Cost_Arg { get; set; }	
		public int[] Icon { get; set; }	
		public int[] HeroSkill { get; set; }	
		public int[] Enity { get; set; }	
	}
}
