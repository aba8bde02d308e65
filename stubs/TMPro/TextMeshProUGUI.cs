// Stand-in for TextMesh Pro (Unity text package): TextMeshProUGUI, text on a UI canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
