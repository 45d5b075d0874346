/*
 * Flashes a renderer's texture by switching the _MainTex horizontal offset between 0 and 0.5 every
 * blinkSpeed seconds, without end, from a coroutine started in Start.
 */
using System.Collections;
using UnityEngine;

public class UVAnimator : MonoBehaviour
{
    float offset;
    Renderer rend;

    [Header("Time Dealy in seconds between flash")]
    public float blinkSpeed = 0.2f;

    void Start()
    {
        rend = GetComponent<Renderer>();
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        while (true)
        {
            if (offset == 0f)
            {
                offset = 0.5f;
            }
            else
            {
                offset = 0f;
            }

            // Reading rend.material gives this renderer its own material instance.
            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0f));

            yield return new WaitForSeconds(blinkSpeed);
        }
    }
}
