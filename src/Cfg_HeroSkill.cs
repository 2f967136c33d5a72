/*
 * Holds one hero skill config row, with a double ArgVal and an integer learnLevel.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_HeroSkill
	{
		public int Id { get; set; }	
		public int Name { get; set; }	
		public int Des { get; set; }	
		public int Icon { get; set; }	
		public int SkillType { get; set; }	
		public int EffectArg { get; set; }	
		public double ArgVal { get; set; }	
		public int learnLevel { get; set; }	
	}
}
