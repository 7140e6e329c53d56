// Stand-in for the localisation package (I2.Loc): looks terms up in the game's English term list,
// src/Resources/I2Terms_en.csv (term,text), built into the library. A term the list lacks comes
// back as the term itself.
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        static Dictionary<string, string> s_terms;

        public static string Get(string term)
        {
            if (s_terms == null)
            {
                s_terms = new Dictionary<string, string>();
                using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("I2Terms_en.csv")))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int comma = line.IndexOf(',');
                        if (comma > 0)
                            s_terms[line.Substring(0, comma)] = line.Substring(comma + 1);
                    }
                }
            }

            string text;
            return s_terms.TryGetValue(term, out text) ? text : term;
        }

        public static class Script
        {
            public static string Notifications_1Day_NoPlay { get { return Get("Script/Notifications_1Day_NoPlay"); } }
            public static string Notifications_7Days_NoPlay { get { return Get("Script/Notifications_7Days_NoPlay"); } }
            public static string Notifications_Energy_Full { get { return Get("Script/Notifications_Energy_Full"); } }
            public static string Notifications_Dragons_Awake { get { return Get("Script/Notifications_Dragons_Awake"); } }
        }
    }
}
