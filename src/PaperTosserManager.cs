/*
 * Passes start and stop calls on to every PaperTosser in the public tossers array, and starts them
 * all once Awake has registered the singleton.
 */
using UnityEngine;

public class PaperTosserManager : MonoBehaviour
{
	
    private static PaperTosserManager _instance;
    					
    public PaperTosser[] tossers;

    // -------------------------------------------------------
    public static PaperTosserManager Instance
    {
        get
        {
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<PaperTosserManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<PaperTosserManager>() ;					
			}
			return _instance;
		}
	}
	
    // -------------------------------------------------------		
	void Awake () 
    {		
		_instance = this;	
        // Tossing begins as soon as this component wakes; StopTossing halts every tosser together.
        StartTossing();
	}		
	
    public void StartTossing()
    {
        for(int _i = 0;_i < tossers.Length;_i++)
        {            
            tossers[_i].StartTossing();
        }
    }
    
    public void StopTossing()
    {
        for(int _i = 0;_i < tossers.Length;_i++)
        {            
            tossers[_i].StopTossing();
        }
    }

}
