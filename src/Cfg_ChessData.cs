/*
 * Holds one chess-piece config row, including its Prefab name as a string.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_ChessData
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public string Prefab { get; set; }	
		public int Move { get; set; }	
		public int AddType { get; set; }	
		public int Save { get; set; }	
	}
}
