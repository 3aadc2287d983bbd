/*
 * Shows on-screen messages one at a time through a label and its animation, and queues any that
 * arrive while one is playing. ShowMessage plays the animation and schedules AnimationEnded after
 * the clip's length. AnimationEnded then shows the next queued message, or deactivates the object
 * when the queue is empty. The one-argument ShowMessage uses the label colors captured in Init.
 */
using System.Collections;
using UnityEngine;

public struct ScreenMessageNode
{
    public string text;
    public Color color;
    public Color outlineColor;

    public ScreenMessageNode(string _text, Color _color, Color _outlineColor)
    {
        text = _text;
        color = _color;
        outlineColor = _outlineColor;
    }
}

public class ScreenMessageManager : MonoBehaviour
{
    private static ScreenMessageManager _instance;

    public UILabel messageLabel;
    private Animation _animations;

    /// <summary>
    /// Holds ScreenMessageNode values waiting their turn, in arrival order.
    /// </summary>
    private Queue _messageQueue;
    private ScreenMessageState _messageState;
    private Color _originalColor, _originalOutlineColor;
    
    #region Public Properties
    
    public static ScreenMessageManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<ScreenMessageManager>() because it did not already exist!");
                _instance = GameObject.Find("ScreenMessage").AddComponent<ScreenMessageManager>();
            }
            return _instance;
        }
    }

    #endregion

    #region Game Loop
    
    private void Awake()
    {
        _instance = this;
        _animations = null;
        Instance.Init();
    }
    
    private void Init()
    {
        _messageQueue = new Queue();
        _messageState = ScreenMessageState.ready;
        _originalColor = messageLabel.color;
        _originalOutlineColor = messageLabel.effectColor;
        
        Enable(false);
    }
    
    #endregion

    #region Public Methods

    public void ShowMessage(string title)
    {
        ShowMessage(title, _originalColor, _originalOutlineColor);
    }

    public void ShowMessage(string title, Color textColor, Color outlineColor)
    {
        // Only the ready state plays at once; any other state queues the message, so messages
        // never overlap.
        if (_messageState == ScreenMessageState.ready)
        {
            Enable(true);
            _messageState = ScreenMessageState.showing;
            messageLabel.text = title;
            messageLabel.color = textColor;
            messageLabel.effectColor = outlineColor;
            _animations.Play();
            // The end is timed by the clip length in seconds, so AnimationEnded runs once per
            // shown message.
            Invoke("AnimationEnded", _animations.clip.length);
        }
        else
        {
            ScreenMessageNode node = new ScreenMessageNode(title, textColor, outlineColor);
            _messageQueue.Enqueue(node);
        }
    }

    private void ShowMessage(ScreenMessageNode message)
    {
        ShowMessage(message.text, message.color, message.outlineColor);
    }

    #endregion

    #region Animation Ended

    void AnimationEnded()
    {
        // State goes back to ready before dequeuing, so the call below plays the next message
        // instead of queueing it again.
        _messageState = ScreenMessageState.ready;
        _animations.Stop();

        if (_messageQueue.Count > 0)
        {
            ShowMessage((ScreenMessageNode)_messageQueue.Dequeue());
        }
        else
        {
            Enable(false);
        }
    }

    #endregion

    private void Enable(bool state)
    {
        NGUITools.SetActive(gameObject, state);
        // Searches the children for an Animation only while none is stored, so later calls reuse
        // the first one found.
        if (!_animations)
        {
            _animations = GetComponentInChildren<Animation>();
        }
    }
}
