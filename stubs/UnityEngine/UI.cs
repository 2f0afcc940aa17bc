// Stand-in for the Unity engine's UI (UnityEngine.UI): Image and ScrollRect as state only. Nothing
// is laid out or drawn; a drag of the ScrollRect is the host setting horizontalNormalizedPosition.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite, overrideSprite;
        public bool IsActive() => isActiveAndEnabled;
    }

    public class ScrollRect : Behaviour
    {
        public Transform content;
        public float horizontalNormalizedPosition;
    }
}
