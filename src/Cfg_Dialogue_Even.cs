/*
 * Holds one dialogue choice row, with Cont and SeletType as integer arrays.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Dialogue_Even
	{
		public int Id { get; set; }	
		public int SeletDes { get; set; }	
		public int[] Cont { get; set; }	
		public int[] SeletType { get; set; }	
	}
}
