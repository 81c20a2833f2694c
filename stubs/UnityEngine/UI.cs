// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): plain components holding
// what the scripts set and read. Nothing is drawn; a drag moves nothing by itself.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
    }

    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField]
        Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public void SetNativeSize() { }
    }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 normalizedPosition { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
