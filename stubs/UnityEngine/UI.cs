/* Stand-in for Unity's engine, not the engine itself: the UI and event system parts that the
 * game's scripts use, as plain state. Nothing is drawn. */
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1.0f;

        /* Clamped to 0..1. */
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0.0f ? 0.0f : (value > 1.0f ? 1.0f : value); }
        }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        protected virtual void Update()
        {
        }
    }
}
