// Stand-in for Facebook sign-in: no session can be opened here, so the player is never logged in.
using UnityEngine;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    public class FacebookAdapterService : IFacebook
    {
        readonly string[] m_permissions;

        public FacebookAdapterService(string[] permissions)
        {
            m_permissions = permissions;
        }

        public void RegisterProvider(IProvider provider)
        {
        }

        public void Initialize()
        {
            Debug.Log("[Facebook] No active session (permissions: " + string.Join(", ", m_permissions) + ")");
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public FBUser GetMe()
        {
            return null;
        }
    }
}
