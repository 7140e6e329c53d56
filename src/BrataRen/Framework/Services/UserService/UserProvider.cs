using System;
using BrataRen.Framework.Services.Database;
using UnityEngine;

namespace BrataRen.Framework.Services.UserService
{
    /// <summary>
    /// Keeps the player's ID in the database; older versions kept it straight in PlayerPrefs.
    /// </summary>
    public class UserProvider : IUserService
    {
        const string k_legacyUserIdKey = "user_id";
        const string k_userIdKey = "userprovider/userid";

        IDataStore m_db;
        bool m_isFirstRun;

        /// <summary>
        /// Takes the database. Where it holds no ID yet this is the first run, and the older ID,
        /// else a new one, is stored.
        /// </summary>
        public void RegisterProvider(IProvider provider)
        {
            m_db = (IDataStore)provider;
            if (!m_db.HasKey(k_userIdKey))
            {
                m_isFirstRun = true;
                string legacyUserId = PlayerPrefs.GetString(k_legacyUserIdKey, null);
                m_db.SetString(k_userIdKey, string.IsNullOrEmpty(legacyUserId) ? Guid.NewGuid().ToString() : legacyUserId);
            }
        }

        /// <summary>
        /// Before a database is registered, the ID an older version kept, which may be absent.
        /// </summary>
        public string GetUserID()
        {
            return m_db == null ? PlayerPrefs.GetString(k_legacyUserIdKey, null) : m_db.GetString(k_userIdKey, null);
        }

        public bool IsFirstRun()
        {
            return m_isFirstRun;
        }
    }
}
