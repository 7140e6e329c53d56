using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The game keeps its services in statics, as the engine runs one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrataRen.MergeDragons.Tests
{
    static class Launch
    {
        /// <summary>
        /// A fresh install: the player's data goes to a new folder.
        /// </summary>
        public static string NewInstall()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "mergedragons-tests", Guid.NewGuid().ToString());
            return Directory.CreateDirectory(Application.persistentDataPath).FullName;
        }

        /// <summary>
        /// Loads Game as the engine does and lets the A/B fetch finish; gives what the game prints.
        /// </summary>
        public static StringWriter Start(string abTestEndpoint = "http://127.0.0.1:1/")
        {
            Environment.SetEnvironmentVariable("ABTEST_EP", abTestEndpoint);
            var output = new StringWriter();
            Console.SetOut(output);
            new GameObject("Game").AddComponent<Game>();
            SpinWait.SpinUntil(() => !GGServices.IsABTestLoading(), 15000);
            return output;
        }

        /// <summary>
        /// Answers one request on a loopback port with the given body; keeps its query.
        /// </summary>
        public static string Serve(string body, List<string> queries)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string endpoint = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add(endpoint);
            listener.Start();
            listener.GetContextAsync().ContinueWith(request =>
            {
                queries.Add(request.Result.Request.Url.Query);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
                request.Result.Response.Close();
                listener.Stop();
            });
            return endpoint;
        }

        public static object Setting(string key)
        {
            return Framework.Context.Context.GetInstance().GetData("mdsettingsctx", key);
        }
    }
}
