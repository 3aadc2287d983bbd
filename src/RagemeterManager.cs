/*
 * Draws the rage gauge. Levels 1 to 4 use a slider with swappable face sprites, and levels 5 to 7
 * use animated faces. RageManager sends each rage value to UpdateRageLevel, which picks a level
 * and sets a target fill. A repeating UpdateRagemeter moves the slider toward that target about 30
 * times a second. SwapRageFace turns on the face for a level and DisableFacesExcept hides the
 * others. GameOver shows face 6 and switches to face 7 two seconds later; Reset cancels that
 * pending switch.
 */
using System.Collections;
using UnityEngine;

public class RagemeterManager : MonoBehaviour
{
    private static RagemeterManager _instance;
    
    #region Public Instance Variables
    
    public UIPanel panel;
    public UISlider face;
    public UISprite faceEmpty;
    public UIFilledSprite faceFull;
    public string face1_1;
    public string face1_2;
    public string face2_1;
    public string face2_2;
    public string face3_1;
    public string face3_2;
    public string face4_1;
    public string face4_2;
    public UISpriteAnimation face5;
    public UISpriteAnimation face6;
    public UISpriteAnimation face7;
    public UILabel countdown;
    public Animation animations;
    
    #endregion
    
    #region Private Instance Variables
    private float _targetRage;
    private float _currentRage;
    private int _currentRageLevel;
    #endregion
    
    #region Public Properties
    
    public static RagemeterManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<RagemeterManager>() because it did not already exist!");
                _instance = GameObject.Find("Ragemeter").AddComponent<RagemeterManager>();
            }
            return _instance;
        }
    }
    
    #endregion
    
    #region Initialization
    
    void Awake()
    {
        _instance = this;
        // _instance is set first, so Instance returns this component. Init calls Reset, which
        // needs the face references assigned.
        Instance.Init();
    }
    
    private void Init()
    {    
        Reset();
    }
    
    #endregion
    
    #region Ragemeter
    
    private void Start()
    {
        // The first update comes after 1 s, then one every 1/30 s.
        InvokeRepeating("UpdateRagemeter", 1.0f, 1.0f/30.0f);
    }
    
    private void UpdateRagemeter()
    {
        // At level 5 and above the slider stops moving and keeps its last value.
        if(_currentRageLevel <= 4)
        {
            if(_currentRage != _targetRage)
            {
                // Moves a fraction of the remaining gap each call. With deltaTime 1/30 the gap
                // shrinks by a fifth per call, so the slider nears the target gradually.
                _currentRage = Mathf.Lerp(_currentRage, _targetRage, Time.deltaTime*6);
                face.sliderValue = _currentRage;
            }
        }
    }
    
    public void Reset()
    {
        CancelInvoke("SetFace7");
        _targetRage = 0.0f;
        _currentRage = 0.0f;
        _currentRageLevel = 1;
        SwapRageFace(_currentRageLevel);
        face.sliderValue = _currentRage;
        DisableFacesExcept(1);
    }
    
    public void GameOver()
    {
        SwapRageFace(6);
        // The switch is called by name, so Reset can cancel it if a new round starts within 2 s.
        Invoke("SetFace7", 2.0f);
    }
    
    public void ActivateCountdown(bool state)
    {
        NGUITools.SetActive(countdown.gameObject, state);
        
        if(state)
        {
            // The shake loops while the countdown label is visible. Stop on the else path halts
            // every clip on this Animation.
            animations["RageGage-Shake"].wrapMode = UnityEngine.WrapMode.Loop;
            animations.Play("RageGage-Shake");
        }
        else
        {
            animations.Stop();
        }
    }
    
    #endregion
    
    #region Show/Hide Ragemeter
    
    public void Show(bool animated)
    {
        if(animated)
        {
            SoundManager.Instance.PlayUIElementPop();
        }
        NGUITools.SetActive(panel.gameObject, true);
        ActivateCountdown(false);
        // Shows the face for the last stored level again and hides the rest.
        SwapRageFace(_currentRageLevel);  
    }
    
    public void Hide(bool animated)
    {
        ActivateCountdown(false);
        if(animated)    
        {   
            NGUITools.SetActive(panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(panel.gameObject, false);
        }
    }
    
    #endregion
    
    #region Rage Interfacing Methods
    
    public void UpdateRageLevel(float rage)
    {
        int tempRageLevel = RageLevelWithRage(rage);
        if(tempRageLevel != _currentRageLevel)
        {
            SwapRageFace(tempRageLevel);
        }
        
        // The slider fill is scaled to 85% of rage, so rage 1.0 fills it to 0.85.
        _targetRage = rage * 0.85f;
        _currentRageLevel = tempRageLevel;
    }
    
    public void PlayGotAngrierAnimation(float delay)
    {
        animations["RageGage-GotAngrier"].wrapMode = WrapMode.Once;
        StartCoroutine(PlayAnimationAfterDelay("RageGage-GotAngrier", delay));
    }
    
    #endregion
    
    #region Utils
    
    private int RageLevelWithRage(float rage)
    {
        // Truncation makes bands of 0.25: 0 gives 1, 0.3 gives 2, 0.74 gives 3, 0.99 gives 4, and
        // exactly 1.0 gives 5, the first animated face.
        return (int)(rage*4)+1;
    }
    
    private void SwapRageFace(int targetRageLevel)
    {
        switch (targetRageLevel)
        {
            case 1:
                NGUITools.SetActive(face.gameObject, true);
                faceEmpty.spriteName = face1_1;
                faceFull.spriteName = face1_2;
                break;
            case 2:
                NGUITools.SetActive(face.gameObject, true);
                faceEmpty.spriteName = face2_1;
                faceFull.spriteName = face2_2;
                break;
            case 3:
                NGUITools.SetActive(face.gameObject, true);
                faceEmpty.spriteName = face3_1;
                faceFull.spriteName = face3_2;
                break;
            case 4:
                NGUITools.SetActive(face.gameObject, true);
                faceEmpty.spriteName = face4_1;
                faceFull.spriteName = face4_2;
                break;
            case 5:
                NGUITools.SetActive(face5.gameObject, true);
                break;
            case 6:
                NGUITools.SetActive(face6.gameObject, true);
                break;
            case 7:
                NGUITools.SetActive(face7.gameObject, true);
                break;
            default:
                Debug.Log("[RagemeterManager]: Invalid target rage level!");
                break;
        }
        HUDManager.Instance.hudPanel.Refresh();
        DisableFacesExcept(targetRageLevel);
    }
    
    private void SetFace7()
    {
        CancelInvoke("SetFace7");
        SwapRageFace(7);
    }
    
    private void DisableFacesExcept(int rageLevel)
    {
        // Levels 1 to 4 share the slider, so it is hidden only above 4. Each animated face is
        // hidden unless it is the target.
        if(rageLevel > 4) NGUITools.SetActive(face.gameObject, false);
        if(rageLevel != 5) NGUITools.SetActive(face5.gameObject, false);
        if(rageLevel != 6) NGUITools.SetActive(face6.gameObject, false);
        if(rageLevel != 7) NGUITools.SetActive(face7.gameObject, false);
    }
    
    #endregion
    
    #region Coroutines
    
    private IEnumerator PlayAnimationAfterDelay(string clip, float delay)
    {
        yield return new WaitForSeconds(delay);
        // After the delay, the clip plays only if rage is not immune and a wave is in progress;
        // otherwise the request is dropped.
        if(!RageManager.Instance.Immune && WaveManager.Instance.InProgress)
        {
            animations.Play(clip);
            SelfManager.Instance.PlayRageWithLevel(RageManager.Instance.Rage, 0.0f);
        }
    }
    
    private IEnumerator HideAnimationIsDone(float delay)
    {
        yield return new WaitForSeconds(delay);
        NGUITools.SetActive(panel.gameObject, false);
    }
    
    #endregion
    
}
