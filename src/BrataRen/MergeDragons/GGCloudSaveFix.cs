using BrataRen.Framework.Services.Database;

namespace BrataRen.MergeDragons
{
    public static class GGCloudSaveFix
    {
        const string k_cloudSyncActiveKey = "cloudsave/syncactive";

        /// <summary>
        /// Applies the cloud-sync state kept in the database to the game's cloud save.
        /// </summary>
        public static void OnLaunch(IDataStore db)
        {
            Game.Instance.CloudSave.isCloudSyncActive = db.GetBool(k_cloudSyncActiveKey, false);
        }
    }
}
