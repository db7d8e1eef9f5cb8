using Newtonsoft.Json;
using System;

namespace CommLink.Example
{
    /// <summary>
    /// Does a caller's part: CommLinkExample.exe WEBHOOK_URL QUEUE_URL MESSAGE posts the message to Slack, then
    /// sends a PSPulse filled from it, as JSON, to the SQS queue.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var slack = new SlackConfig() { Channel = "#general", UserName = Environment.UserName, WebhookURL = args[0] };

            Messenger.PostMessageToSlack(slack, args[2]);

            var pulse = new PSPulse()
            {
                BuildVersion = typeof(Messenger).Assembly.GetName().Version.ToString(),
                Body = args[2],
                UserName = Environment.UserName,
                DateLogged = DateTime.Now
            };

            Messenger.PostMessageToSQS(new SQSConfig() { URL = args[1] }, JsonConvert.SerializeObject(pulse));
        }
    }
}
