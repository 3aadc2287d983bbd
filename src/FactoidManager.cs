/*
 * Holds a fixed list of short display strings, gameplay tips followed by general trivia, built
 * once when the component wakes, and returns one at random on request. Entries contain newline
 * escapes that break them into lines for display. Each call picks independently of earlier ones,
 * so the same entry can be returned twice in a row.
 */
using UnityEngine;
using System.Collections;

public class FactoidManager : MonoBehaviour {
	
	private static FactoidManager _instance;
	private ArrayList _factoids;
	
	public static FactoidManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<FactoidManager>() because it did not already exist!");
				// If no instance has registered yet, the component is added to the object named
				// Score. On an active object that runs Awake, which builds the list before the
				// getter returns.
				_instance = GameObject.Find("Score").AddComponent<FactoidManager>();
			}
			return _instance;
		}
	}
	
	void Awake() {
		
		// The instance is set first, so Instance.Init() resolves to this component instead of
		// adding another one.
		_instance = this;
		Instance.Init();
	}
	
	void Init() {
		
		GenerateFactoids();
		
	}
	
	void GenerateFactoids() {
		
		// A new list is made on each call, so calling it again replaces the entries instead of
		// doubling them.
		_factoids = new ArrayList();
		
		// The first six entries are gameplay tips about Rage, decoys and bonuses.
		_factoids.Add("Hitting Tankie reduces your Rage\nby a little bit.");
		_factoids.Add("Don't hit the decoys! It increases\nyour Rage and it stops all active\nPower Ups! You also lose AMPs.");
		_factoids.Add("Double Hits gives you extra\nAMPs and Corp. Bucks!");
		_factoids.Add("When you use Rage Medicine,\nyou are Rage immune for 5 seconds.");
		_factoids.Add("Slamming Tankie between waves\nis a great way to lower your rage!");
		_factoids.Add("If you hit a decoy while at maximum\nrage, you will have an instant\nnervous breakdown!");
		
		// The remaining entries are trivia, grouped only by blank lines. Their order has no effect
		// because selection is random.
		_factoids.Add("Donald Duck comics were once banned\nin Finland because he didn't wear pants");
		_factoids.Add("For a very short period of time\nyou were the youngest person\nin the world.");
		_factoids.Add("You see your nose at all times\nyour brain just chooses to ignore it.");
		_factoids.Add("If you mouth the word \"colorful\"\nto someone, it looks like you are\nsaying \"I love you\".");
		_factoids.Add("If it is June 28th and you think\npeople are screaming at you, fear not\nit is Internation Caps Lock day.");
		_factoids.Add("6 years and 9 months of continuous\nfarting generates the same amount\nof energy as an atomic bomb.\nAtomic Fart FREE has generated more\nthan 200 years of flatulence to date.");
		
		_factoids.Add("In 2012, \"Drinking the Kool-Aid\"\nwon first place in an online poll by\nForbes Magazine as \"the single most\nannoying example of business jargon.\"");
		_factoids.Add("According to a recent study,\nMonday has been voted\n\"Least Popular Day of the Week\"\n238 years in a row.");
		_factoids.Add("The most productive day\nof the workweek is Tuesday.");
		_factoids.Add("30% of employees who call in \"sick\"\n are not ill. The vast majority of these\n\"incidents\" are on Mondays and Fridays,\nor around holidays.");
		_factoids.Add("Employees with kind co-workers\nare 2.4x more likely to outlive those\nwith less-kind co-workers.\nBe nice to those you work with.");
		
		_factoids.Add("Were you born after 1980? If so,\nthere is a 1 in 3 chance you feel\nanxious if you can't check Facebook\nevery few minutes. Take a chill pill.");
		_factoids.Add("If you are between 18 and 24,\nthere is a 46% chance you would\nrather have access to the Internet\nthan have access to your own car.");
		_factoids.Add("10.5 BILLION minutes are spent on\nFacebook DAILY! That is 20,000 YEARS\nworth of minutes spent A DAY!\nNot counting mobile traffic.");
		
		_factoids.Add("Peanuts are one of the ingredients\nof dynamite. Just food for pop.");
		_factoids.Add("There are 293 ways\nto make change for a dollar.");
		_factoids.Add("There are more chickens than\n people in the world. I wonder\nhow many sheep there are.");
		_factoids.Add("All 50 US states are listed across\nthe top of the Lincoln Memorial\non the back of the $5 bill.");
		_factoids.Add("An ostrich's eye is bigger\nthan its brain.");
		_factoids.Add("Los Angeles full name is \"El Pueblo de\nNuestra Senora la Reina de los\nAngeles de Porciuncula\"");
		_factoids.Add("A goldfish has a memory\nspan of 3 seconds.");
		_factoids.Add("It's impossible to sneeze\nwith your eyes open without\n physically holding your eye lids.");
		_factoids.Add("The giant squid has the\nlargest eyes in the world");
		_factoids.Add("The average person falls asleep\nin 7 minutes.");
		_factoids.Add("There are 336 dimples on a\nregulation golf ball.");
		_factoids.Add("\"Stewardesses\" is the longest word\nthat is typed with only\nthe left hand.");
		_factoids.Add("Rats multiply so quickly that\nin 18 months, two rats could have\nover a million descendants.");
		
	}
	
	public string GetNewFactoid() {
		
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Count minus 1. An empty list returns an empty string.
		if(_factoids.Count > 0)
			return _factoids[Random.Range(0, _factoids.Count)] as string;
		else
			return string.Empty;
		
	}
	
}
