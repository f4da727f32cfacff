// Stand-in for Unity UI's Text: the string that a label shows.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
