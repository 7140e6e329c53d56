// Stand-in for the support SDK (Helpshift) and its screen: there is no support server here, so the
// FAQ screen prints the config it is handed and the unread count is never answered.
using System;
using System.Collections.Generic;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        static readonly HelpshiftSdk s_instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance()
        {
            return s_instance;
        }

        public void showFAQs(Dictionary<string, object> config)
        {
            Console.WriteLine("[Helpshift] FAQs shown with:");
            Print(config, "  ");
        }

        public void getNotificationCount(bool isAsync)
        {
            Console.WriteLine("[Helpshift] Unread count asked for (async: " + isAsync + ")");
        }

        static void Print(Dictionary<string, object> entries, string indent)
        {
            foreach (KeyValuePair<string, object> entry in entries)
            {
                var nested = entry.Value as Dictionary<string, object>;
                Console.WriteLine(indent + entry.Key + ": " + (nested == null ? entry.Value : ""));
                if (nested != null)
                    Print(nested, indent + "  ");
            }
        }
    }
}
