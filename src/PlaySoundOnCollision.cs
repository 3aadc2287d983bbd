/*
 * Plays the clip only on a transform's first collision, and only if that first contact is from a
 * projectile.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnCollision : MonoBehaviour {

    public AudioClip sound;
    private ArrayList colliders;

    void Awake() {
        colliders = new ArrayList();
    }

    void OnCollisionEnter(Collision col) {
        // Each collider is recorded, projectile or not, so a transform that first touches as a
        // non-projectile never plays the clip.
        if(colliders.Contains(col.transform)) return;

        if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
            audio.PlayOneShot(sound);
        }

        colliders.Add(col.transform);
    }
}
