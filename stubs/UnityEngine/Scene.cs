// Stands in for the Unity engine, which can't run here: the active scene's name and the UI texts.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.scenename };
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class InputField : Component
	{
		public string text = "";
	}
}
