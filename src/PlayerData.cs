/*
 * Holds the world, maze and play data objects, and reads, writes, checks and deletes JSON files
 * under Application.persistentDataPath. Each file method builds the same path, persistentDataPath
 * + '/' + assetName + ".json", so callers pass a bare name; for example, "Maze" maps to
 * .../Maze.json. The data objects are created once in the constructor, and only the class itself
 * can replace them.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

namespace RenroRex
{
    /// <summary>
    /// 玩家数据类
    /// 从本地加载永久数据
    /// </summary>
    public class PlayerData
    {
        public PlayerData()
        {
            _Maze = new MazeData();
            _World = new WorldData();
            _Play = new PlayData();
        }

        // 世界数据
        public  WorldData _World
        {
            get;
            private set;
        }
        // 主线数据
        public  MazeData _Maze
        {
            get;
            private set;
        }
        // 游戏数据
        public  PlayData _Play
        {
            get;
            private set;
        }

        /// <summary>   
        /// 加载文件，资源存储文件   
        /// </summary>   
        /// <param name="assetName"></param>   
        /// <returns></returns>   
        public string LoadPersistentData(string assetName)
        {
            assetName = Application.persistentDataPath + '/' + assetName + ".json";
            Debug.Log("读取=" + assetName);
            // A missing file returns null rather than throwing, so callers treat null as no saved
            // data.
            if (!File.Exists(assetName))
            {
                Debug.Log("文件不存在=" + assetName);
                return null;
            }

            StreamReader reader = null;
            reader = File.OpenText(assetName);
            if (null == reader)
            {
                Debug.Log("文件读取不成功=" + assetName);
                return null;
            }
            string json = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();
            // An empty file also returns null, so a missing file and an empty file look the same
            // to callers.
            if (json.Length > 0)
                return json;
            else
                return null;
        }
        /// <summary>   
        /// 查看文件是否存在   
        /// </summary>   
        /// <param name="assetName"></param>   
        /// <returns></returns>   
        public bool ExistPersistentData(string assetName)
        {
            assetName = Application.persistentDataPath + '/' + assetName + ".json";

            return File.Exists(assetName);
        }

        /// <summary>   
        /// 删除文件保存数据   
        /// </summary>   
        /// <param name="assetName"></param>   
        public void DestroyPersistentData(string assetName)
        {
            string path = Application.persistentDataPath + '/' + assetName + ".json";

            // File.Delete does not throw when the file is absent, so calling this for a missing
            // file does nothing.
            File.Delete(path);
            Debug.Log("删除" + path);
        }
        /// <summary>   
        /// 将数据序列化为 json 保存到文件   
        /// </summary>   
        /// <param name="assetName"></param>   
        /// <param name="Instance"></param>   
        public void SavePersistentData<T>(string assetName, T Instance)
        {
            string path = Application.persistentDataPath + '/' + assetName + ".json";
            Debug.Log("储存" + path);
            // Serialized with the default Json.NET settings; LoadPersistentData hands back the raw
            // text and leaves deserializing to the caller.
            string json = JsonConvert.SerializeObject(Instance);
            // CreateText creates or overwrites the file, so each save replaces the old contents,
            // and WriteLine adds a newline after the JSON.
            StreamWriter writer = new FileInfo(path).CreateText();
            writer.WriteLine(json);
            writer.Close();
            writer.Dispose();
        }
    }
}
