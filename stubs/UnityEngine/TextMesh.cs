// Stand-in for UnityEngine.TextMesh: the text it would draw.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
