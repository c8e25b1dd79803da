// Stand-in for Unity's WWW: touches no network; its text stays empty.
namespace UnityEngine
{
    public class WWW
    {
        public string url;
        public string text = string.Empty;

        public WWW(string url)
        {
            this.url = url;
        }
    }
}
