using RGSK;
using UnityEngine;
using MyGame;


/// <summary>
/// Scene-wide holder for the player's race rank, reached through the static ins set in Awake.
/// </summary>
public class Dummy : MonoBehaviour
{
    public static Dummy ins;
    public GameObject minmapcam;
    public int rank;

   
    void Awake ()
    {
        ins = this;
    }
    // Use this for initialization
    void Start ()
    {
      
    }
	
    // Update is called once per frame
    void Update ()
    {
       
        
    }
    






    /// <summary>
    /// Stores the rank passed in, with no range check.
    /// </summary>
    public void GetRank(int num)
    {
        rank= num;
    }
}
