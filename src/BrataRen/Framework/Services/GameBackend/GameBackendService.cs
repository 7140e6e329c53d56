/*
 * A game backend service with no dependencies; its static Log writes messages to the Unity log
 * tagged [GameBackend].
 */
using UnityEngine;

namespace BrataRen.Framework.Services.GameBackend
{
    public class GameBackendService : IGameBackendService
    {
        public void RegisterProvider(IProvider provider)
        {
        }

        public static void Log(string message)
        {
            Debug.Log("[GameBackend] " + message);
        }
    }
}
