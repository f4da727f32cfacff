// Stand-in for Unity's DownloadHandler: the body of a web request's answer.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }
}
