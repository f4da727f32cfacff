// Stand-in for Unity's UnityWebRequest: a real HTTP GET through HttpClient.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();

        public bool isNetworkError;
        public bool isHttpError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();
        readonly string _url;

        UnityWebRequest(string url)
        {
            _url = url;
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url);
        }

        public AsyncOperation SendWebRequest()
        {
            return new AsyncOperation(Task.Run(Send));
        }

        async Task Send()
        {
            try
            {
                using (HttpResponseMessage response = await s_client.GetAsync(_url))
                {
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                    isHttpError = !response.IsSuccessStatusCode;
                    if (isHttpError)
                    {
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception exception)
            {
                isNetworkError = true;
                error = exception.Message;
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
