/*
 * Keeps one instance across scene loads, destroying later copies, and shares shareLink as a Uri;
 * the Uri constructor throws if the link is not absolute.
 */
using System;
using UnityEngine;
using Facebook.Unity;

public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler Instance;
    public string shareLink = "https://play.google.com/store/apps/details?id=com.example.carracing";

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    public void Share()
    {
        FB.ShareLink(new Uri(shareLink));
    }
}
