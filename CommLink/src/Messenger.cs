/*
 * Sends text notifications by two routes: a Slack incoming webhook, built from SlackConfig and
 * serialized through SlackPayload, and an Amazon SQS queue addressed by SQSConfig. Both methods
 * are static and independent, sharing only the class logger. Each logs and swallows any exception,
 * so callers never learn whether delivery failed.
 */
using Amazon;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using NLog;
using System;
using System.Net;
using System.Collections.Specialized;
using System.Text;

namespace CommLink
{
    public class Messenger
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public static void PostMessageToSlack(SlackConfig mconfig, string msg)
        {
            try
            {
                SlackPayload spayload = new SlackPayload();
                spayload.Channel = mconfig.Channel;
                spayload.Username = mconfig.UserName;
                spayload.Text = msg;

                var json = JsonConvert.SerializeObject(spayload);

                Uri uri = new Uri(mconfig.WebhookURL);

                Encoding encoding = new UTF8Encoding();

                // The webhook's reply is decoded as UTF-8 and written to the debug log.
                using (WebClient wc = new WebClient())
                {
                    NameValueCollection form = new NameValueCollection();
                    // The JSON goes in a single form-encoded field named payload, not as a raw
                    // JSON request body.
                    form["payload"] = json;

                    byte[] response = wc.UploadValues(uri, "POST", form);
                    logger.Debug(encoding.GetString(response));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            
        }

        public static void PostMessageToSQS(SQSConfig sconfig, String body)
        {
            
            try
            {
                // A new client is created per call and always targets the ap-southeast-2 endpoint,
                // whatever region the queue URL names.
                IAmazonSQS client = new AmazonSQSClient(RegionEndpoint.APSoutheast2);

                Console.WriteLine("Sending a message to SQS.\n");
                SendMessageRequest sendMessageRequest = new SendMessageRequest();
                sendMessageRequest.QueueUrl = sconfig.URL;
                sendMessageRequest.MessageBody = body;

                client.SendMessage(sendMessageRequest);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
