/*
 * Pages a lore screen through a fixed list of eight entries, each holding a name, a sprite name
 * and a description in NGUI label markup. Awake registers the singleton and runs Init, which
 * builds the list, shows entry 0 and hides the previous arrow. The next and previous handlers move
 * the shared _selectedMonster index, then redraw the photo and labels through UpdateMonsterInfo.
 * ShowButtons then hides whichever arrow would step past an end. Paging forward onto the last
 * entry asks AwardManager to run its award check.
 */
using UnityEngine;
using System.Collections;

public class LoreManager : MonoBehaviour
{
	private static LoreManager _instance;
	
	public UISprite monsterPhoto;
	public UILabel monsterName;
	public UILabel monsterDescription;
   
    public UISprite nextButton;
    public UISprite previousButton;

    public string photoHottie = "HottiePhoto";
    public string photoBackstabber = "BackStabberPhoto";
    public string photoAssistant = "AssistantManagerPhoto";
    public string photoNerd = "DexterPhoto";
    public string photoLifer = "LiferPhoto";
    public string photoLackey = "LackeyPhoto";
    public string photoBoss = "BossPhoto";
    public string photoTankie = "TankiePhoto";

    /// <summary>
    /// Index into lore of the entry on screen; ShowButtons and the award check compare it with 0
    /// and lore.Count - 1.
    /// </summary>
    int _selectedMonster;
    
    ArrayList lore;
		
	public static LoreManager Instance
	{
		get
		{
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<LoreManager>() because it did not already exist!");
				// GameObject.Find returns null when no object has that name, so this line would
				// then throw; adding the component to an active object runs its Awake, which sets
				// _instance itself.
				_instance = GameObject.Find("ListOfDoom").AddComponent<LoreManager>() ;					
			}
			return _instance;
		}
	}
	
	void Awake () 
	{
		_instance = this;	
        // _instance was set on the line above, so Instance returns this component and adds no
        // second one.
        Instance.Init();
	}		
   
    void Init()
    {


        lore = new ArrayList();

        lore.Add(new MonsterLore("Hottie", photoHottie, "\"So what if I have no skill set? I'm\nhot. And that's all I need to move to\nthe top.\" That's the philosophy of\nthis corporate creep. Is it fair?\nHeck no. A pie to the face should\ntake care of that makeup though."));
        lore.Add(new MonsterLore("Back Stabber", photoBackstabber, "Hey, Back Stabber,\nmissing your knife set? Don't worry.\nI'll be returning it soon. Airmail.\nYour days of corporate treachery \nare OVER!"));
        lore.Add(new MonsterLore("Assistant Manager", photoAssistant, "Quit thinking you're great.\nYou're nothing more than a minion.\nI think it's time to wipe that smug\nlook off your face. Hmmm. Yes.\nA brick should do the trick."));
        lore.Add(new MonsterLore("Dexter", photoNerd, "Hey Mr. Know-it-all Jerk,\nI have a news flash for you.\nNerds are NOT the new rock stars.\nNerds are nerds. And no one is\ninterested in joining your \"guild\",\nso quit asking."));
        lore.Add(new MonsterLore("Lifer", photoLifer, "What is the deal with this guy?\nIs he EVER going to retire??\nDoes he have ANY life outside work?\nI think he needs a little wake up call.\nHow about a porcupine to the face?"));
        lore.Add(new MonsterLore("Lackey", photoLackey, "You have the backbone of a jellyfish.\nWhy must you agree with EVERYTHING\nthe boss says? If I hear you suck up\nto him one more time, I'm going\nto spear you with my pet swordfish.\nSorry Darty."));
        // The bracketed tag pair is NGUI colour markup that the description label renders, not
        // literal text.
        lore.Add(new MonsterLore("Boss", photoBoss, "I'm tired of you talking down to me\nwith your Napoleon complex. And no,\nwomen DO NOT love you. What?\nYou want me to work this weekend?\nOh, ok. I'll show up around [FF0000]NO![-]\nI don't think so chump. But I will\ngladly knock you off that ridiculous\nsegway. "));
        lore.Add(new MonsterLore("Tankie", photoTankie, "I know you're an innocent bystander\nand I pity you for having to hear all\nthe office gossip. But hey, you're in a\nbattle zone. So no hard feelings if\nI hit you, okay? Cheers."));

        _selectedMonster = 0;
        UpdateMonsterInfo();
        
        // Only the previous arrow is hidden, since index 0 has nothing before it; the next arrow
        // keeps the state the scene gave it.
        HideButton(previousButton);
    }
    
    public void ShowNextMonster()
    {
        _selectedMonster++;
        
        if(_selectedMonster >= lore.Count)
        {
            return;
        }

        UpdateMonsterInfo();
        ShowButtons();
        
        // With eight entries the check runs on reaching index 7, and again each time the player
        // steps back and then forward onto it.
        if(_selectedMonster >= (lore.Count-1))
        {
            AwardManager.Instance.CheckForKnowYourEnemyAward();
        }
    }

    public void ShowPreviousMonster()
    {
        _selectedMonster--;
        
        if(_selectedMonster < 0)
        {
            return;
        }
        
        UpdateMonsterInfo();        
        ShowButtons();
    }
    
    public void ShowButtons()
    {
        // Each end hides only the arrow that would step past it; for example index 3 of 8 shows
        // both arrows.
        if(_selectedMonster == 0)
        {
            HideButton(previousButton);
            ShowButton(nextButton);
        }
        else if (_selectedMonster == (lore.Count-1))
        {
            HideButton(nextButton);
            ShowButton(previousButton);
        }
        else
        {
            ShowButton(nextButton);
            ShowButton(previousButton);
        }
    }
    
    void UpdateMonsterInfo()
    {
        // ArrayList stores plain objects, so the cast recovers the MonsterLore before its fields
        // are copied into the sprite and labels.
        MonsterLore monster = (MonsterLore)lore[_selectedMonster];
        monsterPhoto.spriteName = monster.photo;
        monsterName.text = monster.name;
        monsterDescription.text = monster.description;
    }
    
    void HideButton(UISprite button)
    {
        // NGUITools.SetActive toggles the button's whole GameObject, so a hidden arrow also stops
        // getting clicks.
        NGUITools.SetActive(button.gameObject, false);
    }
    
    void ShowButton(UISprite button)
    {
        NGUITools.SetActive(button.gameObject, true);
    }
    

	
}
