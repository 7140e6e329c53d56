/*
 * Facebook sign-in contract: initialize, check login state, fetch the current user.
 */
namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    public interface IFacebook : IProvider
    {
        void Initialize();
        bool IsLoggedIn();
        FBUser GetMe();
    }
}
