/*
 * Stores objects under a context name and then a key, in one shared instance that Reset swaps for
 * an empty one.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Context
{
    /// <summary>
    /// Values shared across the game, kept per named context.
    /// </summary>
    public class Context
    {
        static Context s_instance = new Context();

        readonly Dictionary<string, Dictionary<string, object>> m_contexts = new Dictionary<string, Dictionary<string, object>>();

        public static Context GetInstance()
        {
            return s_instance;
        }

        /// <summary>
        /// Callers still holding the previous instance keep reading its old values; only later
        /// GetInstance calls see the new one.
        /// </summary>
        internal static void Reset()
        {
            s_instance = new Context();
        }

        /// <summary>
        /// Without overwrite, an existing value is kept.
        /// </summary>
        public void PutData(string context, string key, object value, bool overwrite)
        {
            Dictionary<string, object> data;
            if (!m_contexts.TryGetValue(context, out data))
                m_contexts[context] = data = new Dictionary<string, object>();
            // For example, putting 5 and then 7 under the same key without overwrite leaves 5.
            if (overwrite || !data.ContainsKey(key))
                data[key] = value;
        }

        public object GetData(string context, string key)
        {
            Dictionary<string, object> data;
            object value;
            // A missing context, a missing key and a stored null all give null.
            return m_contexts.TryGetValue(context, out data) && data.TryGetValue(key, out value) ? value : null;
        }
    }
}
