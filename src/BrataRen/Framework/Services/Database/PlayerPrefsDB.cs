/*
 * Forwards every IDataStore call straight to Unity's static PlayerPrefs, so all instances share
 * the same stored keys.
 */
using UnityEngine;

namespace BrataRen.Framework.Services.Database
{
    /// <summary>
    /// Keeps data in the engine's PlayerPrefs; bools are stored as 0 or 1.
    /// </summary>
    public class PlayerPrefsDB : IDataStore
    {
        public void RegisterProvider(IProvider provider)
        {
        }

        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public bool GetBool(string key, bool defaultValue)
        {
            // An absent key reads the default as 1 or 0; any stored int other than 1, such as 2,
            // reads as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public void SetBool(string key, bool value)
        {
            // Stores true as 1 and false as 0 under the same key an int would use, so GetInt on
            // that key returns 0 or 1.
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
