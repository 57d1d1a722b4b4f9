/*
 * Holds a score, a tie counter and a submitted flag, and stores both integers XOR-ed with a random
 * per-instance key. Save writes the encoded values plus the key under names passed through
 * GRHash.GetHash, and Recover reads them back. Get only builds and recovers an instance when a
 * saved score exists; otherwise it returns null.
 */
using UnityEngine;

// A simple class to prevent score being changed by just editting registry.
public class GRScoreInt
{
    private int _n;
    private int _counter;
    private bool _submitted;
    /// <summary>
    /// Needed to decode the values; Recover replaces the constructor's random key with the saved
    /// one. Example: with key 5 and score 12, 9 is stored, and 9 ^ 5 gives 12 back.
    /// </summary>
    private int _key;
    
    public GRScoreInt() 
    {
        _key = Random.Range(0, 99999999);
        _n = 0 ^ _key; 
        _counter = 0 ^ _key; 
        _submitted = false;
    }
    
    public int score
    {
        get { return _n ^ _key; }    
        // Setting score or counter clears submitted, so a new value has to be reported again.
        set { _n = value ^ _key;
              _submitted = false;           
        }   
    }    
    
    public int counter
    {
        get { return _counter ^ _key; }
        set { _counter = value ^ _key;
              _submitted = false;
        }            
    }
    
    public bool submitted
    {
        get { return _submitted; }        
        set { _submitted = value; }
    }
    
    public void Save(string prefStr)
    {
        PlayerPrefs.SetInt(GRHash.GetHash (prefStr), _n);
	PlayerPrefs.SetInt(GRHash.GetHash (prefStr + "count"), _counter);		
        // The key is saved with the values because the encoded numbers cannot be decoded without
        // it.
        PlayerPrefs.SetInt(GRHash.GetHash (prefStr + "key"), _key);
        PlayerPrefs.SetInt(GRHash.GetHash (prefStr + "submit"), _submitted ? 1 : 0);        
    }
    
    public void Recover(string prefStr)
    {
        _n = PlayerPrefs.GetInt(GRHash.GetHash (prefStr));
        _counter = PlayerPrefs.GetInt(GRHash.GetHash (prefStr + "count"));
        _key = PlayerPrefs.GetInt(GRHash.GetHash (prefStr + "key"));
        _submitted = PlayerPrefs.GetInt(GRHash.GetHash (prefStr + "submit")) != 0;
    }
    
    public static GRScoreInt Get(string prefStr)
    {        
        // If a high score is saved:  
        if(PlayerPrefs.HasKey(GRHash.GetHash (prefStr))) 
        {
            GRScoreInt ret = new GRScoreInt();
            ret.Recover(prefStr);                    
            return ret;
        }            
        else 
        {
            return null;
        }
    }
}
