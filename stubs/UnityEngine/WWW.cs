// Stand-in for the engine's UnityEngine.WWW: a real HTTP GET. The game names its servers by their
// public addresses; the request goes instead to the server in GAME_SERVER (e.g. http://127.0.0.1:5080),
// keeping the path and query. Without GAME_SERVER the request fails with an error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task task;

        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public override bool keepWaiting => !task.IsCompleted;

        public WWW(string url)
        {
            this.url = url;
            task = Fetch(url);
        }

        private async Task Fetch(string address)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                Uri target = new Uri(new Uri(server), new Uri(address).PathAndQuery);
                using HttpResponseMessage response = await client.GetAsync(target).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose()
        {
        }
    }
}
