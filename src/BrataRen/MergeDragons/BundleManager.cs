/*
 * Each RefreshBundleData call rereads three settings from the shared Context and logs the bundles
 * they enable.
 */
using System.Collections.Generic;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.MergeDragons
{
    /// <summary>
    /// Which bundles are on offer, from the A/B test flags in the settings context.
    /// </summary>
    public class BundleManager : IBundleManager
    {
        bool m_starterPackEnabled;
        bool m_timedChestBundlesEnabled;
        int m_premiumTimedBundleChestsState;

        public void RegisterProvider(IProvider provider)
        {
        }

        public void RefreshBundleData()
        {
            Context settings = Context.GetInstance();
            // A value that is absent or not a boxed bool, such as the string "true", counts as
            // false.
            m_starterPackEnabled = settings.GetData("mdsettingsctx", "sttg/starterpackenabled") as bool? ?? false;
            m_timedChestBundlesEnabled = settings.GetData("mdsettingsctx", "sttg/timedchestbundlesenabled") as bool? ?? false;
            // An absent or non-int value falls back to Disabled.
            m_premiumTimedBundleChestsState = settings.GetData("mdsettingsctx", "sttg/premiumtimedbundlecheststate") as int? ?? (int)PremiumBundleChestsState.Disabled;

            var bundles = new List<string>();
            if (m_starterPackEnabled)
                bundles.Add("starter pack");
            if (m_timedChestBundlesEnabled)
                bundles.Add("timed chest bundles");
            // Any state other than Disabled puts the premium bundles on offer; for example, state
            // 2 logs "premium timed chest bundles (state 2)".
            if (m_premiumTimedBundleChestsState != (int)PremiumBundleChestsState.Disabled)
                bundles.Add("premium timed chest bundles (state " + m_premiumTimedBundleChestsState + ")");
            // For example, with only the starter pack enabled this logs "starter pack"; with
            // nothing enabled it logs "none".
            Debug.Log("[Bundles] On offer: " + (bundles.Count > 0 ? string.Join(", ", bundles) : "none"));
        }
    }
}
