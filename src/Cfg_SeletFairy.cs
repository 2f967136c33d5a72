/*
 * Holds one fairy choice config row of integer settings, including Ads, Level and WorldEvenId.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_SeletFairy
	{
		public int Id { get; set; }	
		public int Das { get; set; }	
		public int Icon { get; set; }	
		public int Ads { get; set; }	
		public int GameNum { get; set; }	
		public int WorldNum { get; set; }	
		public int Level { get; set; }	
		public int WorldEvenId { get; set; }	
	}
}
