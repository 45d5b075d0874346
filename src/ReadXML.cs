/*
 * Tells whether any network route exists; no server is contacted to confirm it.
 */
using UnityEngine;

public class ReadXML
{
    public static bool IsInternetAvailable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
