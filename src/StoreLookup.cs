/*
 * Lookup runs a coroutine on this MonoBehaviour that requests the app's Google Play details page
 * in English, keyed by Common.BundleIdentifier.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StoreLookup : MonoBehaviour {

    public delegate void OnLookupCallback(StoreLookup sender);

    public Version version { get; private set; }

    public void Lookup(OnLookupCallback callback)
    {
        StartCoroutine(OpenUrl(callback));
    }

    IEnumerator OpenUrl(OnLookupCallback callback)
    {
        WWW page = new WWW(@"https://play.google.com/store/apps/details?id=" + Common.BundleIdentifier + "&hl=en");
        // Yields for one frame, then the coroutine ends.
        yield return null;
    }
}
