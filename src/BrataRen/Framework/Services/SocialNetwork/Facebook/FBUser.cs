/*
 * A Facebook user as IFacebook.GetMe returns it, holding its Id.
 */
namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    public class FBUser
    {
        public string Id;
    }
}
