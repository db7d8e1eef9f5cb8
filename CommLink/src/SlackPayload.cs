/*
 * Slack webhook message whose attributes give the lowercase JSON keys channel, username and text.
 */
using Newtonsoft.Json;

namespace CommLink
{
    public class SlackPayload
    {
        [JsonProperty("channel")]
        public string Channel { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }
    }
}
