// Stand-in for Amazon SQS, on loopback: takes SendMessage, the only call that CommLink makes, in the AWS JSON
// protocol; keeps each message with its queue URL, prints it, and answers a new MessageId and the MD5 of the
// body, which the SDK checks.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace LoopbackServers
{
    public class SqsQueue : LoopbackServer
    {
        public SqsQueue(int port) : base(port)
        {
        }

        public List<KeyValuePair<string, string>> Messages { get; } = new List<KeyValuePair<string, string>>();

        protected override string Answer(HttpListenerContext context, string body)
        {
            context.Response.ContentType = "application/x-amz-json-1.0";

            if (context.Request.Headers["X-Amz-Target"] != "AmazonSQS.SendMessage")
            {
                context.Response.StatusCode = 400;
                return JsonConvert.SerializeObject(new { __type = "InvalidAction", message = "Only SendMessage is served" });
            }

            var request = JObject.Parse(body);
            var queueUrl = (string)request["QueueUrl"];
            var messageBody = (string)request["MessageBody"];

            lock (Messages)
            {
                Messages.Add(new KeyValuePair<string, string>(queueUrl, messageBody));
            }

            Console.WriteLine("SQS {0}: {1}", queueUrl, messageBody);

            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(messageBody));

                return JsonConvert.SerializeObject(new
                {
                    MessageId = Guid.NewGuid().ToString(),
                    MD5OfMessageBody = string.Concat(hash.Select(b => b.ToString("x2")))
                });
            }
        }
    }
}
