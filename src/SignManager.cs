/*
 * Sets the text of a sign label to a random slogan. The two slogan pools are built once in Awake.
 * SetNextSign changes the label only when changeOnNextGame has been set, then clears the flag, so
 * each request changes the sign exactly once. GetTodaysLine can draw from the Friday pool only on
 * a local-clock Friday, and otherwise falls back to the general pool.
 */
using UnityEngine;
using System;
using System.Collections;
using Prime31;

public class SignManager : MonoBehaviour {
	static SignManager _instance;
	
	public UILabel signLine;
	/// <summary>
	/// This is a one-shot request flag. Other code sets it, and SetNextSign clears it after
	/// swapping the text, so repeated calls without a new request leave the sign unchanged.
	/// </summary>
	public bool changeOnNextGame = false;
	
	/// <summary>
	/// Both pools are untyped ArrayLists holding only strings, and they are read back with "as
	/// string".
	/// </summary>
	ArrayList _generalSigns;
	ArrayList _fridaySigns;
    
	public static SignManager Instance {
    	get {
			if(_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<SignManager>() because it did not already exist!");
                _instance = GameObject.Find("Sign").AddComponent<SignManager>();
            }
            return _instance;	
		}
	}

	void Awake () {
		_instance = this;
		// Init runs in Awake, so both pools exist before any other object's Start can call
		// SetNextSign.
		Instance.Init();
	}

	void Init () {
		GenerateGeneralSigns();
        GenerateFridaySigns();
	}

    public void SetNextSign () {
		if (changeOnNextGame) {
			signLine.text = GetTodaysLine();
			changeOnNextGame = false;
		}
	}

    void GenerateGeneralSigns () {
        _generalSigns = new ArrayList();
        // Each slogan has two rows split by a newline for the sign label.
        _generalSigns.Add("There's free coffee at the cafe\nWhen you work on Saturday. Yay!");
        _generalSigns.Add("Working synergistically is a gift!\nLet's create a paradigm shift!");
        _generalSigns.Add("Work hard. Raise the bar.\nBe a Corporate Rock Star!");
        _generalSigns.Add("Talk the Talk and Walk the Walk\nWe can make this company ROCK!");
        _generalSigns.Add("The Company is only as strong\nAs its weakest link. Ya think?");
        _generalSigns.Add("When you drop the ball,\nThe company takes the fall");
        _generalSigns.Add("Cooperate and collaborate.\nYou guide the company's fate!");
        _generalSigns.Add("What you need to know:\nHow can I help The Company grow?");
        _generalSigns.Add("Quit Your Moaning,\nAnd Get The Ball Rolling!");
        _generalSigns.Add("Work is fun! Join the parade.\nDrink the company Kool-Aid!");
        _generalSigns.Add("Show your company pride and say:\nI'll be our ambassador today!");
        _generalSigns.Add("Are you pulling your weight?\nLet's add more to your plate!");		
		
		_generalSigns.Add("Too many Indians. Too few Chiefs.\nWe need more leadership. Capiche?");
		_generalSigns.Add("The way to get past roadblocks\nIs to think outside the box.");
        _generalSigns.Add("Efficiency, speed and optimization:\nThe hallmarks of our organization.");
        _generalSigns.Add("Play the politics. Rise to the top.\nGive away your soul. Don't stop!");
        _generalSigns.Add("Climb higher, but there's no love.\nOnly a glass ceiling... up above.");
        _generalSigns.Add("If we're to make The Company fly,\nWe need to know the ROI!");
        _generalSigns.Add("When we mess up and underperform\nWe call it, 'A perfect storm!'");
        _generalSigns.Add("Treacherous waters must be tread,\nIf you ever hope to get ahead.");
        _generalSigns.Add("Sucker them in with a grin.\nSay, \"Hey, it's a win win!\"");
        _generalSigns.Add("It's the company, not your pay,\nThat matters at the end of the day");
        _generalSigns.Add("Don't be a fool.\nObey the 80-20 Rule.");
        _generalSigns.Add("This is no time for vacations\nWe must manage expectations");
        _generalSigns.Add("Getting the promotion all depends\nOn burning the candle at both ends");
        _generalSigns.Add("It's no use to put up a fuss\nWhen you get thrown under the bus.");
        _generalSigns.Add("The wise and the astute\nStart with the low-hanging fruit.");
        _generalSigns.Add("No one wants to discuss the gloom\nWhen an Elephant's in the room.");
        _generalSigns.Add("We need meetings, team players,\nAnd a few more management layers!");
        _generalSigns.Add("Work overtime. Take the hit.\nGrab the ball and run with it!");
        _generalSigns.Add("To keep the ship from sinking\nWe need 'Possibility Thinking'");
        
        _generalSigns.Add("You're a Rockstar! Isn't it grand?\nTell your friends to join the band!");
        _generalSigns.Add("FIND the Bandwidth. Don't quit.\nThe Company needs you to COMMIT!");
    }

    void GenerateFridaySigns () {
        _fridaySigns = new ArrayList();
        // There is a single Friday line, so on a Friday the draw below always returns index 0.
        _fridaySigns.Add("Aloha, troops! And hey!\nIt's Hawaiian shirt Friday!");
    }
    
    string GetTodaysLine () {
    	// The Friday pool is tried only when GameManager.Chance(15) returns true and the local day
    	// is Friday. On any other day a successful roll changes nothing.
    	bool chanceForFriday = GameManager.Chance(15);
    	string todaysLine = null;
		
		if (chanceForFriday) {
			DateTime now = System.DateTime.Now;
			switch (now.DayOfWeek) {
				case DayOfWeek.Friday:
					todaysLine = _fridaySigns[UnityEngine.Random.Range(0, _fridaySigns.Count)] as string;
					break;
				default:
					break;
			}
		}

		//If the Hawaiian Day Is Null, Get a General Line
		if (todaysLine == null) {
			// This fallback covers both a failed roll and a non-Friday day. Random.Range with ints
			// excludes its upper bound, so the index runs from 0 to Count-1.
			todaysLine = _generalSigns[UnityEngine.Random.Range(0, _generalSigns.Count)] as string;
		}
    	
		return todaysLine;
    }
}
