using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.MergeDragons
{
    public static class Level
    {
        /// <summary>
        /// Reads the level's save file, persistentDataPath/&lt;id&gt;.json; null when there is none.
        /// </summary>
        public static SaveData_Level LoadSaveFileWithID(string id)
        {
            string path = Path.Combine(Application.persistentDataPath, id + ".json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<SaveData_Level>(File.ReadAllText(path)) : null;
        }
    }
}
