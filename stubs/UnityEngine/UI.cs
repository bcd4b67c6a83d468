// Stand-in for UnityEngine.UI's Text, Image and Button: their state and the button's OnClick, nothing
// drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public UnityEvent onClick { get; } = new UnityEvent();
    }
}
