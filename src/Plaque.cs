/*
 * When a projectile hits the plaque, it plays its sound on the first hit only, removes the hinge
 * joint so the plaque drops, destroys the object three seconds later and asks PropManager to
 * restore a plaque.
 */
using UnityEngine;

public class Plaque : MonoBehaviour {
    private Transform _transform;
    private bool _inPlace;
    private int _hitcount;
    public float restoreInSeconds = 15f;

    void Awake() {
        _transform = this.transform;
        _inPlace = true;
        _hitcount = 0;
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.layer == LayerMask.NameToLayer("Projectile")) {
            if(_hitcount == 0) {
                audio.Play();
            }
            _inPlace = false;
            Destroy(_transform.hingeJoint);
            Destroy(this.gameObject, 3f);

            // _hitcount only gates the sound, so each later projectile hit also calls Destroy and
            // RestorePlaque again.
            PropManager.Instance.RestorePlaque(restoreInSeconds);
            _hitcount++;
        }
    }

    public bool inPlace {
        get { return _inPlace; }
    }
}
