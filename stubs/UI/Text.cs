// Stand-in for the Unity engine's UI Text: prints "<object name>: <text>" (line breaks as " | ")
// when its text changes to a non-empty value, as the screen would show it.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string shown = string.Empty;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown && !string.IsNullOrEmpty(value)) Debug.Log(gameObject.name + ": " + value.Replace("\n", " | "));
                shown = value;
            }
        }
    }
}
