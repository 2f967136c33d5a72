/*
 * Holds one area config row: integer offsets and map sizes, a background name, arrays of light and
 * shadow tile names, integer entity and wall arrays, and two counts; it has no behaviour of its
 * own.
 */
using UnityEngine;
namespace RenroRex
{
    public class Cfg_Area
    {
        public int Id { get; set; }	
        public int Name { get; set; }	
        public string AreaName { get; set; }	
        public int Off_X { get; set; }	
        public int Off_Z { get; set; }
        public int AreaMap_X { get; set; }
        public int AreaMap_Z { get; set; }
        public int[] AreaEntity { get; set; }	
        public string Bg { get; set; }
        public string[] Tile_Light { get; set; }
        public string[] Tile_Shadow { get; set; }
        public int[] Wall { get; set; }	
        public int Player_Count { get; set; }
        public int Unit { get; set; }
        }
}
