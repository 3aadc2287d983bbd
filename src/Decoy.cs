/*
 * Puts the assigned texture on this renderer's own material and destroys that material with the
 * object.
 */
using UnityEngine;

public class Decoy : MonoBehaviour {
	public Texture texture;
	
	private Material _material;
	
	void Awake () {
		_material = renderer.material;
		
		_material.SetTexture("_MainTex", texture);
	}
	
	void OnDestroy () {
		DestroyImmediate(_material);
	}
}
