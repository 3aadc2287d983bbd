/*
 * Passes press and drag input it receives straight to the assigned Slingshot.
 */
using UnityEngine;

public class Pullplane : MonoBehaviour {
	public Slingshot slingshot;
	
	private void OnPress(bool isDown) {
		slingshot.OnPress(isDown);
	}
	
	private void OnDrag(Vector2 delta) {
		slingshot.OnDrag(delta);
	}
}
