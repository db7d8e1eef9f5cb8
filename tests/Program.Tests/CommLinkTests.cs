/*
 * Tests Messenger against the loopback servers. The two static fields start a Slack webhook server
 * on port 18401 and an SQS server on 18402 once, shared by every test in the class. Each test
 * points Messenger at one of them and then reads what that server recorded. The last test sends
 * NLog output to memory and passes only if a relative webhook URL is logged as an Error with
 * UriFormatException instead of being thrown.
 */
using CommLink;
using LoopbackServers;
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using Xunit;

namespace Program.Tests
{
    public class CommLinkTests
    {
        private static readonly SlackWebhook Slack = new SlackWebhook(18401);
        private static readonly SqsQueue Sqs = new SqsQueue(18402);

        [Fact]
        public void PostMessageToSlack_posts_channel_username_and_text()
        {
            Messenger.PostMessageToSlack(new SlackConfig() { Channel = "#pharmacy", UserName = "bot", WebhookURL = "http://127.0.0.1:18401/hook" }, "Drugs imported");

            // Payloads keeps posts from every test, so the last one is this test's post.
            var payload = Slack.Payloads[Slack.Payloads.Count - 1];
            Assert.Equal("#pharmacy", (string)payload["channel"]);
            Assert.Equal("bot", (string)payload["username"]);
            Assert.Equal("Drugs imported", (string)payload["text"]);
        }

        [Fact]
        public void PostMessageToSQS_sends_the_body_to_the_queue()
        {
            // These are process-wide variables, so they stay set for any later test in the run.
            Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL_SQS", "http://127.0.0.1:18402");
            Environment.SetEnvironmentVariable("AWS_ACCESS_KEY_ID", "test");
            Environment.SetEnvironmentVariable("AWS_SECRET_ACCESS_KEY", "test");
            var queueUrl = "http://127.0.0.1:18402/000000000000/pulse";
            var body = "{\"UserName\":\"pharmacist\",\"PatientCount\":3}";

            Messenger.PostMessageToSQS(new SQSConfig() { URL = queueUrl }, body);

            // Messages also keeps every send, so the test looks for the exact pair of queue URL
            // and body.
            Assert.Contains(Sqs.Messages, m => m.Key == queueUrl && m.Value == body);
        }

        [Fact]
        public void A_relative_webhook_url_is_only_logged()
        {
            // With this layout each line starts with the level name, for example "Error ...",
            // which the assertion matches with StartsWith.
            var memory = new MemoryTarget() { Layout = "${level} ${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(memory);
            LogManager.Configuration = config;

            Messenger.PostMessageToSlack(new SlackConfig() { WebhookURL = "services/hook" }, "lost");

            Assert.Contains(memory.Logs, line => line.StartsWith("Error") && line.Contains("UriFormatException"));
        }
    }
}
