// Stand-in for the UniWeb-style HTTP plug-in: a Request sent for real with HttpClient; a yielded Send waits for the
// answer, which is then in response (status and text) or in exception.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Request
    {
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly string _method;
        readonly string _url;
        public Exception exception;
        public Response response;

        public Request(string method, string url)
        {
            _method = method;
            _url = url;
        }

        public string Text { get; set; }

        public CustomYieldInstruction Send()
        {
            var task = Task.Run(async () =>
            {
                try
                {
                    var message = new HttpRequestMessage(new HttpMethod(_method), _url);
                    if (Text != null) message.Content = new StringContent(Text, Encoding.UTF8, "application/json");
                    var answer = await Client.SendAsync(message);
                    response = new Response { status = (int)answer.StatusCode, Text = await answer.Content.ReadAsStringAsync() };
                }
                catch (Exception e)
                {
                    exception = e;
                }
            });
            Runtime.Awaits(task);
            return new Sending(task);
        }

        class Sending : CustomYieldInstruction
        {
            readonly Task _task;
            public Sending(Task task) { _task = task; }
            public override bool keepWaiting { get { return !_task.IsCompleted; } }
        }
    }

    public class Response
    {
        public int status;
        public string Text { get; set; }
    }
}
