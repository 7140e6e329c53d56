/*
 * Combines the constructor's backends into one IDataStore; their order decides which copy a read
 * returns when they disagree.
 */
using System;
using System.Linq;

namespace BrataRen.Framework.Services.Database
{
    /// <summary>
    /// Writes go to every backend; a read comes from the first backend that has the key.
    /// </summary>
    public class MultiBackendDatabase : IDataStore
    {
        readonly IDataStore[] m_backends;

        /// <summary>
        /// With no arguments the array is empty, so every read returns its default, HasKey is false
        /// and writes do nothing.
        /// </summary>
        public MultiBackendDatabase(params IDataStore[] backends)
        {
            m_backends = backends;
        }

        public void RegisterProvider(IProvider provider)
        {
        }

        public bool HasKey(string key)
        {
            return m_backends.Any(backend => backend.HasKey(key));
        }

        public string GetString(string key, string defaultValue)
        {
            IDataStore backend = Find(key);
            // For example, if backends A and B both hold key k, A's value is returned even when
            // B's differs; if only B holds it, B's value is returned.
            return backend == null ? defaultValue : backend.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            // Array.ForEach stops at the first backend that throws, so backends before it keep the
            // new value and later ones keep the old.
            Array.ForEach(m_backends, backend => backend.SetString(key, value));
        }

        public int GetInt(string key, int defaultValue)
        {
            IDataStore backend = Find(key);
            return backend == null ? defaultValue : backend.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            Array.ForEach(m_backends, backend => backend.SetInt(key, value));
        }

        public bool GetBool(string key, bool defaultValue)
        {
            IDataStore backend = Find(key);
            return backend == null ? defaultValue : backend.GetBool(key, defaultValue);
        }

        public void SetBool(string key, bool value)
        {
            Array.ForEach(m_backends, backend => backend.SetBool(key, value));
        }

        IDataStore Find(string key)
        {
            return m_backends.FirstOrDefault(backend => backend.HasKey(key));
        }
    }
}
