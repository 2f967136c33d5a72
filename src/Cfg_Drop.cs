/*
 * Holds one drop config row: a fixed award with FixNum counts, plus Rand, Award_Type, Award_id and
 * Num integer arrays.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Drop
	{
		public int Id { get; set; }	
		public string Des { get; set; }	
		public int FixAward { get; set; }	
		public int[] FixNum { get; set; }	
		public int Type { get; set; }	
		public int[] Rand { get; set; }	
		public int[] Award_Type { get; set; }	
		public int[] Award_id { get; set; }	
		public int[] Num { get; set; }	
	}
}
