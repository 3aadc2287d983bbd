/*
 * On an NGUI press, it pushes the sign forward at the touched point and, during a wave, counts the
 * tap in the stats.
 */
using UnityEngine;

public class Sign : MonoBehaviour {

    private RaycastHit _hit;

    void OnPress(bool isDown) {
        if(isDown) {
            _hit = UICamera.lastHit;
            rigidbody.AddForceAtPosition(Vector3.forward * 2000f, _hit.point);
            if(WaveManager.Instance.InProgress) {
                StatsManager.Instance.TappedSign();
            }
        }
    }
}
