/*
 * Key-value store for strings, ints and bools; each getter takes the value to give back for an
 * absent key.
 */
namespace BrataRen.Framework.Services.Database
{
    public interface IDataStore : IProvider
    {
        bool HasKey(string key);
        string GetString(string key, string defaultValue);
        void SetString(string key, string value);
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
        bool GetBool(string key, bool defaultValue);
        void SetBool(string key, bool value);
    }
}
