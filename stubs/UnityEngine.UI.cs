// Stand-in for Unity UI (namespace UnityEngine.UI): an Image and a Text that hold what they show and draw
// nothing.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
