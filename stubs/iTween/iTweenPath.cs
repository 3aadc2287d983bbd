// Stand-in for the iTween library's path component: a named list of world positions placed in the scene;
// iTweenPath.GetPath(name) gives the nodes of the active path with that name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath[] paths = FindSceneObjectsOfType(typeof(iTweenPath)) as iTweenPath[];
		if (paths != null)
			foreach (iTweenPath p in paths)
				if (p.pathName == requestedName) return p.nodes.ToArray();
		Debug.LogError("[iTweenPath]: No path named " + requestedName);
		return null;
	}
}
