using UnityEngine;
using RGSK;
using UnityEngine.UI;

public class BoostFill : MonoBehaviour
{
    public Image NitroFill;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    void SetNOSFill()
    {
        // Leaves the fill untouched until RaceUI has a player car.
        if (RaceUI.instance.Player)
        {
            // Dividing by 100 maps NoS onto fillAmount's 0..1 range, so NoS 50 fills half.
            NitroFill.fillAmount = RaceUI.instance.Player.gameObject.GetComponent<RCC_CarControllerV3>().NoS / 100f;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        SetNOSFill();
    }
}
