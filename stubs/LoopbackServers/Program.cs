// Starts the loopback stand-ins for the outside servers that CommLink posts to: Slack's incoming webhook
// and Amazon SQS. Usage: LoopbackServers.exe SLACK_PORT SQS_PORT. Nothing here ever calls Slack or AWS.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace LoopbackServers
{
    public abstract class LoopbackServer
    {
        private readonly HttpListener listener = new HttpListener();

        protected LoopbackServer(int port)
        {
            // Plain HTTP on loopback, unlike Slack and SQS, which are reached over HTTPS.
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        protected abstract string Answer(HttpListenerContext context, string body);

        private void Serve()
        {
            while (true)
            {
                var context = listener.GetContext();

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var answer = Encoding.UTF8.GetBytes(Answer(context, body));
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            new SlackWebhook(int.Parse(args[0]));
            new SqsQueue(int.Parse(args[1]));

            Console.WriteLine("Slack webhook stand-in on port {0}, SQS stand-in on port {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
