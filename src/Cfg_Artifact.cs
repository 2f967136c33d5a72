/*
 * Holds one artifact config row; Battle multiplies UpAtt and UpAtt2_Vall by an artifact's level,
 * adding the first to all-damage and the second to the stat UpAtt2_Type.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Artifact
	{
		public int Id { get; set; }	
		public int Name { get; set; }	
		public int Des { get; set; }	
		public int MaxLevel { get; set; }	
		public float UpAtt { get; set; }	
		public int UpAtt2_Type { get; set; }	
		public float UpAtt2_Vall { get; set; }	
		public float Arg_1 { get; set; }	
		public float Arg_2 { get; set; }	
		public float Arg_3 { get; set; }	
	}
}
