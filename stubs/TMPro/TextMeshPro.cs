// Stand-in for TextMesh Pro (Unity text package): TextMeshPro, text placed in the world.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
