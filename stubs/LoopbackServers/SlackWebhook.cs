// Stand-in for Slack's incoming webhook, on loopback: takes the form post whose field "payload" holds the
// message as JSON, prints its channel, username and text, and answers "ok" as Slack does.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace LoopbackServers
{
    public class SlackWebhook : LoopbackServer
    {
        public SlackWebhook(int port) : base(port)
        {
        }

        public List<JObject> Payloads { get; } = new List<JObject>();

        protected override string Answer(HttpListenerContext context, string body)
        {
            var field = body.Split('&').Select(pair => pair.Split('=')).First(pair => pair[0] == "payload");
            var payload = JObject.Parse(WebUtility.UrlDecode(field[1]));

            lock (Payloads)
            {
                Payloads.Add(payload);
            }

            Console.WriteLine("Slack {0} from {1}: {2}", payload["channel"], payload["username"], payload["text"]);

            return "ok";
        }
    }
}
