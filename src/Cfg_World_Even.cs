/*
 * Holds one world event row: a float Rand, two event ids, and a DicKey with an integer Val and a
 * double DicVal.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_World_Even
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public float Rand { get; set; }	
		public int EvenId { get; set; }	
		public int WorldEvenId { get; set; }	
		public int DicKey { get; set; }	
		public int Val { get; set; }	
		public double DicVal { get; set; }	
	}
}
