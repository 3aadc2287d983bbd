using UnityEngine;

// used to set objects as parents
public class Parent : MonoBehaviour {

	/// <summary>
	/// Set in the inspector; this script does nothing with it itself.
	/// </summary>
	public Transform parent;
	
}
