// Stand-in for Unity's UnityEngine.WWW (no Unity here): no network; the answer comes at once from WWW.Responder
// (set by the host/tests: url -> body, null = failure), else the request fails.
namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public static System.Func<string, string> Responder;

        public string url { get; }
        public string text { get; }
        public string error { get; }
        public bool isDone => true;
        public override bool keepWaiting => false;

        public WWW(string url)
        {
            this.url = url;
            string body = Responder?.Invoke(url);
            text = body ?? "";
            error = body == null ? "Cannot resolve destination host" : null;
        }
    }
}
