using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Graphic
{
    /// <summary>
    /// An on/off image: SetState shows the on or the off sprite.
    /// </summary>
    public class ToggleImage : MonoBehaviour, IToggleable
    {
        public Image Image;
        public Sprite OnSprite;
        public Sprite OffSprite;

        public void SetState(bool state)
        {
            Image.sprite = state ? OnSprite : OffSprite;
        }
    }
}
