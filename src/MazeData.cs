/*
 * Loads and saves one maze record under the key "SaveMaze" through C_PlayerData's persistent
 * storage. _IniMazeData reads the stored record if one exists; otherwise it creates a default and
 * saves it at once. _SaveMazeSaveData writes that same key and _DeleteMazeData removes it.
 */
using UnityEngine;
using static RenroRex.Game;

namespace RenroRex
{
    /// <summary>
    /// 迷宫数据管理
    /// </summary>
    public class MazeData
    {
        //数据保存名字
        string SaveName = "SaveMaze";

        public MazeSaveData _Data;

        public void _DeleteMazeData()
        {
            C_PlayerData.DestroyPersistentData(SaveName);
        }
        public void _SaveMazeSaveData()
        {
            Debug.Log("SaveMazeData");
            C_PlayerData.SavePersistentData<MazeSaveData>(SaveName, _Data);
        }
        public void _IniMazeData(int mazeId=1,int maze_layer=1)
        {
            if (C_PlayerData.ExistPersistentData(SaveName))
            {
                _Data = new MazeSaveData();
                // Newtonsoft.Json rebuilds the struct from the stored text, replacing the default
                // made just above.
                _Data = Newtonsoft.Json.JsonConvert.DeserializeObject<MazeSaveData>(C_PlayerData.LoadPersistentData(SaveName));
            }
            else
            {
                _Data = new MazeSaveData();
                _SaveMazeSaveData();
            }
        }
    }

    //迷宫存档信息
    [System.Serializable]
    public struct MazeSaveData
    {
       
    }

}
