/*
 * Webhook address plus the channel and username copied into each Slack payload.
 */
namespace CommLink
{
    public class SlackConfig
    {
        public string Channel { get; set; }
        public string UserName { get; set; }
        public string WebhookURL { get; set; }
    }
}
