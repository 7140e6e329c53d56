/*
 * ConfigABTestProvider appends appId, platformId and appVersion as query values to abtestEP.
 */
namespace BrataRen.Framework.ConfigABTest
{
    public class ConfigABTestConfig
    {
        public RequestType requestType;
        public string configEP;
        public string abtestEP;
        public string appVersion;
        public string appId;
        public string platformId;
    }
}
