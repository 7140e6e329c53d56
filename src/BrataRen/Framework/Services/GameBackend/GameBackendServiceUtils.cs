using GameSparks.Core;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.UserService;
using System;
using BrataRen.Framework.Context;
namespace BrataRen.Framework.Services.GameBackend
{
    public static class GameBackendServiceUtils
    {
        public static IDataStore GetLocalDBProvider()
        {
            try
            {
                return ServiceLocator.Instance.GetService<IDataStore>();
            }
            catch (Exception e)
            {
                GameBackendService.Log("Could not get local database provider. Error details: " + e.Message);
            }

            return null;
        }

        public static string GetGameSparksDeviceAuthPlayerID()
        {
            var DBProvider = GetLocalDBProvider();


            if (DBProvider == null)
            {
                GameBackendService.Log("Could not get GameSparks Devide Auth Player ID; because local DB Provider is null.");
                return null;
            }

            return DBProvider.GetString("gamesparksPlayerID", null);
        }

        public static string GetServogramUserID()
        {
            try
            {
                IUserService userService = ServiceLocator.Instance.GetService<IUserService>();
                return userService.GetUserID();
            }
            catch (Exception e)
            {
                GameBackendService.Log("Could not get the Servogram User ID from the UserService. Error details: " + e.Message);
            }

            return null;
        }

        public static bool IsAvailable()
        {
            string instance = Context.Context.GetInstance().GetData("Context_GameBackend", "gameBackendAdapter").ToString();
            if (instance.Equals("Gamesparks"))
            {
                return GS.Available;
            }
            else if (instance.Equals("Mock"))
            {
                return true;
            }
            else
            {
                throw (new GameBackendServiceException("You should implement the 'GameBackendServiceUtils.IsAvailable' method for the " + instance + " adapter."));
            }
        }
		
        public static string GetPlatform()
        {
#if UNITY_ANDROID
			return "android";
#elif UNITY_IOS
			return "ios";
#elif UNITY_WINRT
			return "windows";
#elif UNITY_BLACKBERRY
			return "blackberry";
#elif UNITY_BADA
			return "bada";
#elif UNITY_SYMBIAN
            return "symbian";
#elif UNITY_WEBPLAYER
            return "webplayer";
#elif UNITY_XBOX360
            return "xboxlive";
#elif UNITY_PS3
            return "playstation";
#elif UNITY_STANDALONE_OSX
            return "osx";
#elif UNITY_STANDALONE_WIN
            return "windows";
#elif UNITY_WII
            return "wii";
#else
            return "editor";
#endif
		}
        

    }
}
