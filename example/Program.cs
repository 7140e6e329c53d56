// The engine's part: loads Game, lets the A/B fetch finish (for up to 15 seconds), then sends the
// app to the background and back.
using System.Threading;
using BrataRen.MergeDragons;
using UnityEngine;

var game = new GameObject("Game").AddComponent<Game>();
for (int i = 0; i < 150 && GGServices.IsABTestLoading(); i++)
    Thread.Sleep(100);

Debug.Log("-- app paused --");
game.SendMessage("OnApplicationPause", true);
Debug.Log("-- app resumed --");
game.SendMessage("OnApplicationPause", false);
