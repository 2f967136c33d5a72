/*
 * Holds one ammo config row: a float CoolDown, NumNeed and Num counts, and AutoDestroy and
 * ShakeCamera settings.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Weapon_Ammo
	{
		public int Id { get; set; }	
		public string Name { get; set; }	
		public float CoolDown { get; set; }	
		public int NumNeed { get; set; }	
		public int Num { get; set; }	
		public int AutoDestroy { get; set; }	
		public int ShakeCamera { get; set; }	
	}
}
