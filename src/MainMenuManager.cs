/*
 * Gates the main-menu buttons so that one press is handled at a time. Init gathers each assigned
 * button's UIButtonSound, and ActivateButtons sets the shared _active flag and the enabled state
 * of those components together. Each Press handler acts only while _active is true, turns the menu
 * off, and then hands control to UIManager or, for play, GameManager. The menu is turned back on
 * only by a later ActivateButtons(true) call.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour
{
	
    private static MainMenuManager _instance;

    public Transform playButton;
    public Transform storeButton;
    public Transform awardsButton;
    public Transform loreButton;
    public Transform infoButton;
    public Transform tpsButton;

    /// <summary>
    /// Set true in Init; the Press handlers read it and ActivateButtons writes it.
    /// </summary>
    bool _active;
    ArrayList _buttonSoundComponents;

    public static MainMenuManager Instance
    {
        get
        {
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<MainMenuManager>() because it did not already exist!");
				_instance = GameObject.Find("MainMenu").AddComponent<MainMenuManager>() ;					
			}
			return _instance;
		}
	}    

    // -------------------------------------------------------
	void Awake() 
    {		
		_instance = this;	
        Instance.Init();
	}
    
    void Init()
    {
        _active = true;
        
        _buttonSoundComponents = new ArrayList();
        
        // Unity's bool test skips buttons left unassigned, so the list holds one entry per
        // assigned button.
        if(playButton){ _buttonSoundComponents.Add(playButton.GetComponent<UIButtonSound>()); }
        
        if(storeButton){ _buttonSoundComponents.Add(storeButton.GetComponent<UIButtonSound>()); }
        if(awardsButton){ _buttonSoundComponents.Add(awardsButton.GetComponent<UIButtonSound>()); }
        if(loreButton){ _buttonSoundComponents.Add(loreButton.GetComponent<UIButtonSound>()); }
        if(infoButton){ _buttonSoundComponents.Add(infoButton.GetComponent<UIButtonSound>()); }
        
        if(tpsButton){ _buttonSoundComponents.Add(tpsButton.GetComponent<UIButtonSound>()); }
    }

    // -------------------------------------------------------
    public bool Active { get{ return _active; } }
    
    public void ActivateButtons(bool state)
    {
        _active = state;
        
        for(int _i = 0; _i < _buttonSoundComponents.Count; _i++)
        {
            ((UIButtonSound)_buttonSoundComponents[_i]).enabled = state;
        }
    }
    
    public void PressPlayButton()
    {
        if(_active)
        {
            // Play is the only handler that also hides the settings button, doing so before the
            // menu is turned off and the game begins.
            UIManager.Instance.HideSettingsButton();
            // Turning the menu off before the hand-off means a second press during the change
            // finds _active false and is ignored.
            ActivateButtons(false);
            GameManager.Instance.BeginGameAfterPlayButtonPress();
        }
    }
    
    public void PressStoreButton()
    {
        if(_active)
        {
            ActivateButtons(false);
            UIManager.Instance.PressStoreButtonInMainMenu();
        }
    }
    
    public void PressAwardsButton()
    {
        if(_active)
        {
            ActivateButtons(false);
            UIManager.Instance.PressAwardsButtonInMainMenu();
        }
    }

    public void PressLoreButton()
    {
        if(_active)
        {
            ActivateButtons(false);
            UIManager.Instance.PressLoreButtonInMainMenu();
        }
    }

    public void PressInfoButton()
    {
        if(_active)
        {
            ActivateButtons(false);
            UIManager.Instance.PressInfoButtonInMainMenu();
        }
    }

    public void PressTPSButton()
    {
        if(_active)
        {
            ActivateButtons(false);
            UIManager.Instance.PressTPSButtonInMainMenu();
        }
    }
};
