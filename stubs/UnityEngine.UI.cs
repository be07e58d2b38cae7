// Stand-in for Unity's UI Text: a label that holds its string.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
