/*
 * Holds one summon config row: integer settings, a float Offset and integer angle values, exposed
 * as settable properties with no logic.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Attack_Summon
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public int Type { get; set; }	
		public int Chill { get; set; }	
		public int SummonRand { get; set; }	
		public int SendType { get; set; }	
		public int Multiple { get; set; }	
		public float Offset { get; set; }	
		public int Angle { get; set; }	
		public int AngleRand { get; set; }	
	}
}
