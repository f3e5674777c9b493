// Stand-in for the Unity engine's scene manager, UI, event system, audio and social namespaces
// (not Unity, not rebuilt): only the members that src/ calls.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int active;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Clears the scene's objects and has the host's builder make them again.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            // The new scene is built at once, inside this call; Unity finishes LoadScene in the
            // next frame.
            Engine.Load(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The local point is the screen point less the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam, rotation, scale and pivot are ignored, and it always returns true, unlike
            // Unity, which projects through the camera onto the rect's plane.
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
