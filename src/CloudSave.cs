/// <summary>
/// Holds the cloud sync flag that GGCloudSaveFix.OnLaunch sets from the database.
/// </summary>
public class CloudSave
{
    public bool isCloudSyncActive;
}
