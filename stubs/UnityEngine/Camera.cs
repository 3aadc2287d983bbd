// Stand-in for Unity's engine (UnityEngine): Camera (the main camera lookup, field of view, aspect).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, depth;
		float _aspect = -1;
		// Screen width over height, unless set.
		public float aspect { get { return _aspect > 0 ? _aspect : (float)Screen.width / Screen.height; } set { _aspect = value; } }

		// The camera on the active object tagged "MainCamera", else the first running camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in FindSceneObjectsOfType(typeof(Camera)))
				{
					Camera c = o as Camera;
					if (c == null || !c.enabled || !c.gameObject.active) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public static Camera mainCamera => main;
	}
}
