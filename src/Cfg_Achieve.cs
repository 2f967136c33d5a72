/*
 * Holds one achievement config row as plain integer properties that a loader can set by name.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Achieve
	{
		public int Id { get; set; }	
		public int Icon { get; set; }	
		public int Val { get; set; }	
		public int CardAward { get; set; }	
		public int Name { get; set; }	
		public int Des { get; set; }	
	}
}
