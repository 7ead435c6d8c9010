// Stand-in for UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement and TMPro:
// the components hold their state and the start reads and taps them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A visible UI element with a colour.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    /// <summary>
    /// Its value stays between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        [SerializeField] private float _value;

        public float minValue;
        public float maxValue = 1f;

        public float value
        {
            get => _value;
            set => _value = System.Math.Clamp(value, System.Math.Min(minValue, maxValue), System.Math.Max(minValue, maxValue));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }

    /// <summary>
    /// The pointer that the start's taps send.
    /// </summary>
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.RequestScene(sceneBuildIndex);
        }
    }
}

namespace TMPro
{
    /// <summary>
    /// TextMeshPro text.
    /// </summary>
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
