/*
 * Holds one level config row: monster and boss entity arrays, a MonterMax value, Story integers
 * and Maps names.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Level
	{
		public int Id { get; set; }	
		public int[] MonterEntity { get; set; }	
		public int[] BossEntity { get; set; }	
		public int MonterMax { get; set; }	
		public int[] Story { get; set; }	
		public string[] Maps { get; set; }	
	}
}
