/*
 * Shows a floating "+N" label above the target using a running total of points. ShowRewards starts
 * the Show coroutine, which detaches the label, waits, adds the points, faces the panel to the
 * camera and schedules Hide. Hide plays the hide animation and later calls ResetPoints, which
 * zeroes the total and reattaches the label. Rewards that land before that reset add to the same
 * total instead of starting a new label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Reward : MonoBehaviour {
    public int points;
    public int bucks;
    public bool takesCritical;
    public bool random;
    public int maxRandomDeviation;
    public float animDuration = 1f;
    public Transform showTarget;
    public UILabel label;
    public Animation animations;
    public AnimationClip showAnimation;
    public AnimationClip hideAnimation;

    private Transform _transform;
    private int _accumulatedPoints;
    private Transform _originalParent;
    private Transform _panel;
    private Vector3 _originalPos;
    
    void Start() {
        if(showTarget != null) {
            // The target is switched on only while its "Scale" child is looked up, then left
            // inactive until a show animation enables it.
            NGUITools.SetActive(showTarget.gameObject, true);
            _panel = showTarget.FindChild("Scale");
            NGUITools.SetActive(showTarget.gameObject, false);
            _originalParent = showTarget.parent;
            _originalPos = showTarget.localPosition;
        }
        _transform = this.transform;
        ResetPoints();
    }

    public int GetPoints() {
        if(random) {
            // Random.Range on ints excludes the upper bound, so points 10 with maxRandomDeviation
            // 5 gives 10 to 15 inclusive.
            return points + UnityEngine.Random.Range(0, maxRandomDeviation + 1);
        }
        return points;
    }

    public int GetBucks() {
        return bucks;
    }

    public void ShowRewards(int points, bool crit = false, float delay = 0f) {
        StartCoroutine(Show(points, crit, delay));
    }

    IEnumerator Show(int points, bool crit, float delay) {
        if(showTarget) {
            // Any pending hide from an earlier reward is dropped, so the label stays up while
            // rewards keep coming, and Hide is rescheduled below.
            CancelInvoke("Hide");

            // The label stays unparented from here until ResetPoints puts it back under
            // _originalParent at _originalPos.
            showTarget.parent = null;

            yield return new WaitForSeconds(delay);
            // A pending reset from the last hide would zero this total and reattach the label.
            CancelInvoke("ResetPoints");

            // A zero total means a fresh label: the panel is placed 0.5 forward, 3 higher on a
            // critical, and the show animation runs. If the label is partway through hiding, it is
            // restarted from the show animation instead.
            if(_accumulatedPoints == 0) {
                if(_panel) {
                    _panel.localPosition = Vector3.forward * 0.5f;
                    if(crit) _panel.localPosition += Vector3.up * 3f;
                }
                PlayAnimation(showAnimation, false);
            }
            else if(animations.IsPlaying(hideAnimation.name)){
                animations.Stop();
                PlayAnimation(showAnimation, false);
            }
            if(_panel) {
                _panel.LookAt(UnityEngine.Camera.mainCamera.transform);
                // LookAt points the panel's forward axis at the camera, and the 180 degree turn
                // makes it point away from the camera.
                _panel.Rotate(0f, 180f, 0f, Space.Self);
            }
            _accumulatedPoints += points;
            label.text = "+" + _accumulatedPoints;
            AwardManager.Instance.CheckForDripDripDripAward(_transform, _accumulatedPoints);
            Invoke("Hide", animDuration);
        }
    }

    private void Hide() {
        PlayAnimation(hideAnimation, true);
        // The reset waits for the length of the show clip, not the hide clip, before zeroing the
        // total.
        Invoke("ResetPoints", showAnimation.length);
    }

    private void PlayAnimation(AnimationClip clip, bool disableAfter) {
        ActiveAnimation.Play(
            animations,
            clip.name,
            AnimationOrTween.Direction.Forward,
            AnimationOrTween.EnableCondition.EnableThenPlay,
            disableAfter ? AnimationOrTween.DisableCondition.DisableAfterForward : AnimationOrTween.DisableCondition.DoNotDisable
        );
    }

    private void ResetPoints() {
        _accumulatedPoints = 0;

        if(showTarget != null) {
            showTarget.parent = _originalParent;
            showTarget.localPosition = _originalPos;
        }
    }
}
