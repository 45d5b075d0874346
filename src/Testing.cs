/*
 * Plays a short camera cutscene of an object tagged "Girl". The camera fades in from black and
 * trails a target point for 3 seconds, then cuts through black to a detached point with a new
 * offset. After 10 more seconds it hides the character, the fade overlay's parent, and itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Testing : MonoBehaviour
{
    public GameObject girl;
    Vector3 moveDirection = Vector3.zero;
     float gravity = 20.0f;
    public Transform _girlpoint;
    public float xpos, ypos, zpos;
    public float speed;

    CharacterController _characterController;
    GameObject _girlstartpos, _girlendpos;
    bool _girlmoving;

    public Texture2D camtex;
    public Image blackScreen;
    private void Awake()
    {
        girl = GameObject.FindGameObjectWithTag("Girl");
        _girlstartpos = GameObject.Find("Girl1");
        _girlendpos = GameObject.Find("Girl2");
    }

    // Start is called before the first frame update
    void Start()
    {
        FadeFromBlack();
        StartCoroutine(MoveGirl());
    }

    IEnumerator MoveGirl()
    {
        _girlmoving = true;
        yield return new WaitForSeconds(3);
        _girlmoving = false;
        speed = 0;
        FadeToBlack();
        yield return new WaitForSeconds(0.5f);
        FadeFromBlack();
        // Once unparented, localPosition is the world position, so the next line sets the point's
        // world height to 3.67 while keeping x and z.
        _girlpoint.transform.parent = null;
        _girlpoint.transform.localPosition = new Vector3(_girlpoint.transform.localPosition.x, 3.67f, _girlpoint.transform.localPosition.z);
        _girlpoint.transform.localEulerAngles = Vector3.zero;
        // New offset for LateUpdate: the camera sits 1 below the point and 5 back along z.
        xpos = 0;
        ypos = 1;
        zpos = 5;
        yield return new WaitForSeconds(10);
        girl.SetActive(false);
        blackScreen.transform.parent.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
    void FadeToBlack()
    {
        blackScreen.color = Color.black;
        blackScreen.canvasRenderer.SetAlpha(0f);
        // Fades the overlay alpha from 0 to 1 over 0.5 seconds; FadeFromBlack runs the same fade
        // in reverse.
        blackScreen.CrossFadeAlpha(1f, 0.5f, false);
    }
    void FadeFromBlack()
    {
        blackScreen.color = Color.black;
        blackScreen.canvasRenderer.SetAlpha(1f);
        blackScreen.CrossFadeAlpha(0f, 0.5f, false);
    }

    private void LateUpdate()
    {
        transform.LookAt(_girlpoint);
        // The camera turns toward the point before moving. For example, a point at (10,4,20) with
        // offset (0,1,5) puts the camera at (10,3,15).
        transform.position = _girlpoint.position - new Vector3(xpos, ypos, zpos);
    }
}
