/*
 * Static helpers: an FPS counter object created by GGServices.Init and read back as text, a check
 * for gem-locked chests by category, app version comparison, opening the store page, and random
 * player name generation.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.UserService;
using BrataRen.Framework.Services.Analytics;
using BrataRen.Framework.Context;

namespace BrataRen.MergeDragons {
    public static class GGUtils {
        static bool fpsCounterCreated = false;

        static GameObject fpsCounterGO = null;

        const string k_dragonNameBaseLocKey = "DragonName/Name_";
        const int k_maxDragonNameIndex = 277;

        public static void CreateFPSCounter() {
            fpsCounterGO = new GameObject("_gram_fps_counter");
            fpsCounterGO.AddComponent<FPSCounterMB>();
            fpsCounterCreated = true;
        }

        public static string GetFramesPerSecond() {
            var framesPerSecond = string.Empty;

            // Returns an empty string before the counter exists, or once its GameObject is
            // destroyed, because Unity's null comparison treats destroyed objects as null.
            if (fpsCounterCreated && fpsCounterGO != null) {
                framesPerSecond = fpsCounterGO.GetComponent<FPSCounterMB>().FramePerSecond;
            }

            return framesPerSecond;
        }

        public static bool IsGemLockedChest(DrawnObject drawnObject) {
            return (drawnObject.HasCategory(CategoryID.EggChests) || drawnObject.HasCategory(CategoryID.NestVaults));
        }

        public static int CompareAppVersions(string versionNumberA, string versionNumberB) {
            // "Editor" maps to 1.11.0 and null to 1.10.0, while any other string is parsed by
            // System.Version, which throws on malformed text. For example, "1.10.2" against
            // "Editor" compares 1.10.2 to 1.11.0 and gives a negative result.
            var versionA = (versionNumberA == "Editor") ? new Version("1.11.0") : (versionNumberA == null) ? new Version("1.10.0") : new Version(versionNumberA);
            var versionB = (versionNumberB == "Editor") ? new Version("1.11.0") : (versionNumberB == null) ? new Version("1.10.0") : new Version(versionNumberB);
            return versionA.CompareTo(versionB);
        }

        public static void OpenMergeDragonsStorePage() {
            Debug.Log("Opening app store page.");
            Application.OpenURL("market://details?id=com.brataren.mergedragons");
        }

        public static string GenerateRandomPlayerName() {
            // Generate random name from preset plus a short unique suffix
            string dragonName = k_dragonNameBaseLocKey + Globals.RandomInt(0, k_maxDragonNameIndex);
            string name = ScriptLocalization.Get(dragonName).Replace("\"", "");
            // Appends the first 8 characters of a new GUID so that two players given the same
            // preset name still differ.
            var uniqueSuffix = Guid.NewGuid().ToString().Substring(0, 8);
            name = name + uniqueSuffix;
            // Truncation cuts from the end, so a long localized name loses suffix characters. For
            // example, a 15-character name plus the 8-character suffix is 23 long, and only 5
            // suffix characters survive.
            return (name.Length > 20) ? name.Substring(0, 20) : name;
        }
    }
}
