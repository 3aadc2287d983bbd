// Stand-in for Unity's engine (UnityEngine): Camera (the main camera lookup, field of view, aspect).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		// Screen width over height.
		public float aspect => (float)Screen.width / Screen.height;

		// The camera on the active object tagged "MainCamera", else the first running camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				// FindSceneObjectsOfType gives only live cameras on active objects.
				foreach (Camera c in FindSceneObjectsOfType(typeof(Camera)))
				{
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public static Camera mainCamera => main;
	}
}
