// Stand-in for Unity UI Extensions (cooldown button, soft mask, text with pictures and links): they hold their
// state; the button counts no time, the mask and the text draw nothing.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class CooldownButton : MonoBehaviour
    {
        public float CooldownTimeout { get; set; }
        public float CooldownTimeElapsed { get; set; }
    }

    public class SoftMaskScript : MonoBehaviour
    {
        public float CutOff { get; set; }
    }

    public class TextPic : Text
    {
        public UnityEvent<string> onHrefClick = new UnityEvent<string>();
    }
}
