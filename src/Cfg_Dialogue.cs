using UnityEngine;
namespace RenroRex
{
	/// <summary>
	/// Holds one dialogue config row of integer settings; Selet_Even is an array, so one line can
	/// list several values.
	/// </summary>
	public class Cfg_Dialogue
	{
		public int Id { get; set; }	
		public int Icon { get; set; }	
		public int Jump { get; set; }	
		public int NextType { get; set; }	
		public int ShakeCamera { get; set; }	
		public int Right { get; set; }	
		public int Name { get; set; }	
		public int Das { get; set; }	
		public int[] Selet_Even { get; set; }	
	}
}
