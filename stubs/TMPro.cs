// Stand-in for TextMeshPro (TMPro): a text on the screen.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
