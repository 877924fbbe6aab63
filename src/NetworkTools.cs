/*
 * Keeps one persistent instance that polls Unity's reachability flag and fires an enable or
 * disable callback when connectivity changes. It can also fetch a time value from a web endpoint
 * as a count of milliseconds. StartNetworkAndTimeCheck starts the polling loop. PauseNetworkTools
 * and ResumeNetworkTools set a static flag that both loops wait on, checking once per frame. The
 * static helpers convert between that millisecond count and DateTime ticks.
 */
using UnityEngine;
using System.Collections;
using System;

public class NetworkTools : MonoBehaviour {
  public static NetworkTools i = null;

  public string URL = "http://time-service.example/mahjong/time.php";
  public bool INTERNET;
  public long networkTime;

  public Action onInternetEnabled;
  public Action onInternetDisabled;

  static bool PAUSE;
  static int failCount;

  /// <summary>
  /// The first instance becomes i and survives scene loads; any later copy destroys its own object
  /// at once.
  /// </summary>
  void Awake () {
    if (i) {
      DestroyImmediate (gameObject);
    } else {
      i = this;
      DontDestroyOnLoad (gameObject);
    }
  }

  public void StartNetworkAndTimeCheck () {
    StartCoroutine (NetworkCheck ());
  }

  /// <summary>
  /// INTERNET starts false, so the first reachable poll fires onInternetEnabled. A change of state
  /// only happens when the matching callback is assigned; otherwise the flag stays where it is.
  /// </summary>
  IEnumerator NetworkCheck () {
    while (true) {
      while (PAUSE) {
        yield return new WaitForEndOfFrame ();
      }

      yield return new WaitForSeconds (0.25f);

      if (INTERNET && onInternetDisabled != null && Application.internetReachability == NetworkReachability.NotReachable) {
        failCount++;

        if (failCount >= 1) {
          INTERNET = false;
          onInternetDisabled ();
        }

        yield return new WaitForEndOfFrame ();
      }

      if (!INTERNET && Application.internetReachability != NetworkReachability.NotReachable && onInternetEnabled != null) {
        INTERNET = true;
        failCount = 0;
        onInternetEnabled ();

        yield return new WaitForEndOfFrame ();
      }
    }
  }

  IEnumerator NetworkTimeReceiver () {
    while (true) {
      yield return StartCoroutine (NetworkTime ());
      yield return new WaitForSeconds (10f);
    }
  }

  /// <summary>
  /// Milliseconds count from DateTime's zero point, not the Unix epoch: 1500 ms becomes 15,000,000
  /// ticks, one and a half seconds past it. Zero yields the local clock, and zero is also what a
  /// failed parse in NetworkTime leaves in networkTime.
  /// </summary>
  public static DateTime GetDateTimeFromMillis (long timeInMillis) {
    if (timeInMillis == 0)
      return DateTime.Now;
    return new DateTime (timeInMillis * 10000, System.DateTimeKind.Local);
  }

  public static long GetMillisFromDateTime (DateTime dateTime) {
    return dateTime.Ticks / 10000;
  }

  IEnumerator NetworkTime () {
    while (PAUSE) {
      yield return new WaitForEndOfFrame ();
    }

    WWW www = new WWW (URL);
    yield return www;

    long.TryParse (www.text, out networkTime);
  }

  public void PauseNetworkTools () {
    PAUSE = true;
  }

  public void ResumeNetworkTools () {
    PAUSE = false;
  }
}
