// A plain stand-in for Unity's UI API (UnityEngine.UI) and its scene manager's namespace.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get => fill; set => fill = System.Math.Clamp (value, 0, 1); }
	}

	public class Button : Behaviour
	{
		public bool interactable;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
