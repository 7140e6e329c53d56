/*
 * Kinds of request a ConfigABTestConfig can name; only ABTEST_ONLY exists.
 */
namespace BrataRen.Framework.ConfigABTest
{
    public enum RequestType
    {
        ABTEST_ONLY
    }
}
