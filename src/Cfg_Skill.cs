/*
 * Holds one skill config row: buff timing values, the BuffAttType and BuffAttVal arrays, use
 * settings, and the CostType and CostVal arrays; it has no behaviour of its own.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Skill
	{
		public int Id { get; set; }	
		public int Name { get; set; }	
		public int Des { get; set; }	
		public int SkillType { get; set; }	
		public int MaxLevel { get; set; }	
		public int BuffBaseTime { get; set; }	
		public int BuffLevelAddTime { get; set; }	
		public int BuffAttAddTime { get; set; }	
		public int[] BuffAttType { get; set; }	
		public float[] BuffAttVal { get; set; }	
		public int UesType { get; set; }	
		public int UesVal { get; set; }	
		public int UesAttVal { get; set; }	
		public int[] CostType { get; set; }	
		public int[] CostVal { get; set; }	
	}
}
