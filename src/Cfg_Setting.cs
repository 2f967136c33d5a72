/*
 * Holds one setting row; PlayData reads the Val of row 10 as the save version.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Setting
	{
		public int Id { get; set; }	
		public int Val { get; set; }	
		public int[] ValArray { get; set; }	
	}
}
