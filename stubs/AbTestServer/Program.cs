// Stand-in for the A/B test service: answers GET ?user_id=... on 127.0.0.1:<port> with the test
// in abtests.json and the variant that the user ID hashes to, the same on every run.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
JObject test = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "abtests.json")));
JProperty[] variants = ((JObject)test["variants"]).Properties().ToArray();

var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("A/B test server on http://127.0.0.1:" + port + "/");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    string userId = context.Request.QueryString["user_id"];
    string body;
    if (string.IsNullOrEmpty(userId))
    {
        context.Response.StatusCode = 400;
        body = "{\"error\":\"user_id is missing\"}";
    }
    else
    {
        JProperty variant = variants[BitConverter.ToUInt32(SHA256.HashData(Encoding.UTF8.GetBytes(userId)), 0) % variants.Length];
        body = new JObject { ["test_key"] = test["test_key"], ["variant_key"] = variant.Name, ["config"] = variant.Value }.ToString(Formatting.None);
    }
    Console.WriteLine(context.Request.Url.Query + " -> " + context.Response.StatusCode + " " + body);
    byte[] bytes = Encoding.UTF8.GetBytes(body);
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
