/*
 * Settings for one SQS queue; URL is the address that Messenger sends to.
 */
namespace CommLink
{
    public class SQSConfig
    {
        public string URL { get; set; }
        public string AccessKeyID { get; set; }
        public string SecretAccessKey { get; set; }
    }
}
