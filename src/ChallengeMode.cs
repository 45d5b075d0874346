using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using RGSK;
using MyGame;
using TMPro;





/// <summary>
/// Empty component with no behaviour of its own.
/// </summary>
public class ChallengeMode : MonoBehaviour {
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
