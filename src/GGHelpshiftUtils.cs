/*
 * Connects the Helpshift SDK to the game. GGHelpshiftDelegate registers for push when a
 * conversation starts, parses notification counts and relays them to subscribers, and asks for a
 * new count when a session ends. GGHelpshiftUtils opens the FAQ screen with player metadata from
 * GetMetadataMap. Contact is allowed only for players with recorded purchases.
 */
using BrataRen.Framework.Context;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using Helpshift;
using System.Collections.Generic;

public class GGHelpshiftDelegate : Singleton<GGHelpshiftDelegate>
{
    public void newConversationStarted(string newConversationMessage)
    {
        BrataRen.MergeDragons.GGServices.GetPushNotification().RegisterForPushNotification();
    }

    public void didReceiveNotificationCount(string countString)
    {
        int count = -1;
        // When parsing fails, TryParse sets count to 0, so the initial -1 is never passed on. For
        // example, "abc" reaches subscribers as 0.
        int.TryParse(countString, out count);

        // Checked because the delegate is null while no one is subscribed.
        if (onNotificationCountChanged != null)
            onNotificationCountChanged(count);
    }

    public void helpshiftSessionEnded()
    {
        UnityEngine.Debug.Log("Helpshit Session Ended");
        HelpshiftSdk.getInstance().getNotificationCount(true);
    }

    public void SubscribeToNotificationCountChange(System.Action<int> callback)
    {
        // Callbacks combine into one multicast delegate; removing a callback needs the same
        // delegate instance that was added.
        onNotificationCountChanged += callback;
    }

    public void UnsubscribeToNotificationCountChange(System.Action<int> callback)
    {
        onNotificationCountChanged -= callback;
    }

    private System.Action<int> onNotificationCountChanged;
}

public static class GGHelpshiftUtils
{
    public static void ShowHelpshift()
    {
        Dictionary<string, object> showConfig = new Dictionary<string, object>();
        showConfig.Add("hs-custom-metadata", GetMetadataMap());
        // A player counts as having spent money with either any gems purchased or any purchase
        // made; this picks "always" or "never" for the contact option.
        bool hasSpentMoney = InnerMetrics.GemsPurchased > 0 || InnerMetrics.NumPurchasesMade > 0;
        showConfig.Add("enableContactUs", hasSpentMoney ? "always" : "never");

        HelpshiftSdk.getInstance().showFAQs(showConfig);
    }

    public static Dictionary<string, object> GetMetadataMap()
    {
        // get fb id
        string fbId = string.Empty;
        // fbId stays empty unless the player is logged in and GetMe returns data.
        IFacebook facebookService = BrataRen.MergeDragons.GGServices.GetFacebookAdapter();
        if (facebookService.IsLoggedIn())
        {
            FBUser meData = facebookService.GetMe();
            if (meData != null)
                fbId = meData.Id;
        }

        Dictionary<string, object> meta = new Dictionary<string, object>();

        // iap
        meta.Add("iap_spent_amount_dollars", InnerMetrics.DollarsSpent);
        meta.Add("iap_num_purchase_made", InnerMetrics.NumPurchasesMade);
        // The TimeStamp difference is treated as seconds and converted to days, so 172800 becomes
        // 2.0. The days-played entry below uses the same conversion from the first session.
        if (InnerMetrics.MostRecentSpend != null)
            meta.Add("iap_most_recent_purchase", System.TimeSpan.FromSeconds(new TimeStamp() - InnerMetrics.MostRecentSpend).TotalDays);
        meta.Add("iap_verification_failed", InnerMetrics.HasEverFailedIapVerification);

        // gems
        meta.Add("gems_spent", InnerMetrics.GemsSpent);
        meta.Add("gems_purchased", InnerMetrics.GemsPurchased);
        meta.Add("gems_amount", Currencies.GetCurrencyAmount(CurrencyID.Premium));

        // progression
        if (InnerMetrics.FirstSession != null)
            meta.Add("engage_days_played", System.TimeSpan.FromSeconds(new TimeStamp() - InnerMetrics.FirstSession).TotalDays);
        meta.Add("engage_dragon_power", LevelDataManager.GetTotalDragonPowerInAllCamps());
        meta.Add("engage_total_stars", LevelDataManager.TotalStarsEarned);

        // account
        meta.Add("cloud_save_active", Game.Instance.CloudSave.isCloudSyncActive);
        meta.Add("facebook_id", fbId);
        // Sends the same user id that GGServices compares when it emits user_id_sync.
        meta.Add("servogram_id", BrataRen.MergeDragons.GGServices.GetUserService().GetUserID());
        meta.Add("app_version", AppSettings.version);

        return meta;
    }
}
