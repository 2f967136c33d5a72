/*
 * Holds one localized text row: an integer Id with one string column per language, nine in all,
 * from English to Japanese.
 */
using UnityEngine;
namespace RenroRex
{
	public class Cfg_Language
	{
		public int Id { get; set; }	
		public string English { get; set; }	
		public string Chinese { get; set; }	
		public string ChineseTraditional { get; set; }	
		public string German { get; set; }	
		public string French { get; set; }	
		public string Spanish { get; set; }	
		public string Korean { get; set; }	
        public string Russian { get; set; }
        public string Japanese { get; set; }
    }
}
