/*
 * Runs a bonus wheel that spins while the player launches pins into it. Each pin records the wheel
 * slot under it, and three results are then totaled into coins. Update spins the wheel at speed
 * degrees per second. OnTap launches the pins in order, and once all of them are launched
 * AddWinCoins waits for three results, shows the total, adds and saves the coins, and may offer
 * one rewarded-ad retry. SecondTry resets the pins and spins again, and AD_WATCHED keeps the retry
 * offer to one per RestartWheel.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LuckyWheelController : MonoBehaviour
{
    public Transform circle;
    public TMPro.TextMeshPro[] textValues;
    /// <summary>
    /// Coin values indexed by slot ID, where ID 0 to 14 comes from getRewardID.
    /// </summary>
    int[] scores = new int[15] { 100, 75, 115, 60, 777, 25, 110, 30, 130, 85, 120, 0, 55, 125, 20 };
    List<int> winList = new List<int>();
    public List<LuckyDot> dotList;
    private int dotListIndex;
    public LuckyWheelDialog dialog;

    public tk2dSprite bottomMask;
    public TMPro.TextMeshPro winCoinsText;

    public GameObject watchAdBtn;
    public GameObject closeDialogBtn;
    public ParticleSystem winParticles;
    public Transform dotsBackground;
    public BoxCollider tapCollider;
    bool AD_WATCHED;


    public ParticleSystem coinParticles;
    public float speed = 0.5f;
    float localRotation;

    public void RestartWheel()
    {
        AD_WATCHED = false;
        winList.Clear();
        foreach (var dot in dotList)
            dot.RestartDot();
        dotListIndex = 0;
        winCoinsText.transform.parent.gameObject.SetActive(false);
        watchAdBtn.SetActive(false);
        closeDialogBtn.SetActive(false);
        // 1080 degrees per second, which is three turns per second. Zero-duration tweens snap the
        // background and mask into place.
        speed = 1080f;
        dotsBackground.DOLocalMoveY(1.709f, 0, false);
        bottomMask.DOFade(1f, 0);

        AdsController.Instance.HideBanner();
        tapCollider.enabled = true;
    }

    private void Awake()
    {
        winCoinsText.transform.parent.gameObject.SetActive(false);
    }

    private void Update()
    {
        localRotation += Time.deltaTime * speed;
        // Resets to 0 instead of subtracting 360, so each wrap loses the excess angle.
        if (localRotation > 360)
            localRotation = 0;
        circle.localRotation = Quaternion.Euler(new Vector3(0, 0, localRotation));
    }

    public void OnTap()
    {
        // Speed 0 means the results are being shown, so taps are ignored.
        if (speed == 0)
            return;

        if (dotList.Count > 0 && dotListIndex < dotList.Count)
        {
            dotList[dotListIndex].LaunchDot(delegate
            {
                // The slot is read when LaunchDot calls back, not at tap time.
                winList.Add(getRewardID(circle.localEulerAngles.z));
            });
            SoundManager.Instance.PlaySound(SoundManager.Instance.soundPin);
            dotListIndex++;
        }

        if (dotListIndex == dotList.Count)
        {
            // A restart here keeps only one tally coroutine running.
            if (addWinCoinsCoroutine != null)
                StopCoroutine(addWinCoinsCoroutine);
            addWinCoinsCoroutine = StartCoroutine(AddWinCoins());
        }
    }

    private int getRewardID(float angle)
    {
        Debug.Log("Angle: "+ angle + "  winID: " + (14 - (int)(angle / 24)) + " Score: "+scores[14 - (int)(angle / 24)]);
        // Each of the 15 slots covers 24 degrees, counted in reverse. For example, angle 100 gives
        // 100/24 → 4, so ID 14 - 4 = 10, worth 120.
        return 14 - (int)(angle / 24);
    }

    Coroutine addWinCoinsCoroutine;
    IEnumerator AddWinCoins()
    {
        // Holds until exactly three results have arrived.
        while (winList.Count != 3)
            yield return new WaitForEndOfFrame();

        tapCollider.enabled = false;
        dotsBackground.DOLocalMoveY(-2.171789f, 0.15f, false);
        bottomMask.DOFade(0, 0.1f);
        winCoinsText.transform.parent.gameObject.SetActive(true);
        speed = 0;
        yield return new WaitForSeconds(0.15f);
        int total = 0;
        winParticles.Play();
        // Count is read on each pass, so a list cleared by SecondTry ends the loop early.
        for(int i = 0; i < winList.Count; i++)
        {
            try
            {
                total += scores[winList[i]];
                Debug.Log("Wheel Add Score: " + scores[winList[i]]);
                textValues[winList[i]].DOFontSize(8f, 0.4f).SetEase(Ease.OutBounce).SetLoops(2);
                winCoinsText.text = total + string.Empty;
                winCoinsText.transform.DOScale(1.5f, 0.2f).SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    winCoinsText.transform.DOScale(1, 0.1f);
                });
            }
            catch(System.ArgumentOutOfRangeException)
            {
                
            }
       
            yield return new WaitForSeconds(1.25f);
        }

        Debug.Log("Wheel Total: " + total);
        SoundManager.Instance.PlayCoinSounds(1.05f);
        coinParticles.GetComponent<ParticleAttractor>().StartParticleAttraction(coinParticles.transform.position, ScreenManager.Instance.GetMainScreen.coinIcon.transform.position);

        StartCoroutine(ScreenManager.Instance.GetMainScreen.AddCoinsAnimation(total, 0.3f));

        DataController.SavePlayer();
        yield return new WaitForSeconds(1f);
        // The retry is offered only if it was not used yet and a rewarded video is ready.
        if (!AD_WATCHED && AdsController.Instance.HasRewardedVideo())
        {
            bottomMask.DOFade(1f, 0.25f);
            yield return new WaitForSeconds(0.35f);
            winCoinsText.transform.parent.gameObject.SetActive(false);
            watchAdBtn.SetActive(true);
        }

        bottomMask.DOFade(0, 0.2f);
     
        yield return new WaitForSeconds(1f);
        closeDialogBtn.SetActive(true);

        // SecondTry may have cleared winList during the waits above, in which case indexing it
        // throws and the font reset is skipped.
        try
        {
            textValues[winList[0]].DOFontSize(5.6f, 0.4f).SetEase(Ease.Linear);
            textValues[winList[1]].DOFontSize(5.6f, 0.4f).SetEase(Ease.Linear);
            textValues[winList[2]].DOFontSize(5.6f, 0.4f).SetEase(Ease.Linear);
        }
        catch (System.ArgumentOutOfRangeException)
        {

        }
    }

    public void WatchAd()
    {
        AdsController.Instance.ShowRewardedVideo(SecondTry);
    }

    public void CloseDialog()
    {
        Debug.Log("Close Lucky Wheel");
        dialog.OnXPressed();
        SoundManager.Instance.SwitchFromWheelMusic();
        AdsController.Instance.ShowBanner(false);
    }

    public void SecondTry()
    {
        StartCoroutine(SecondTryDelayed());
        // Set at once, so any tally that follows cannot offer the ad again.
        AD_WATCHED = true;
    }

    IEnumerator SecondTryDelayed()
    {
        winList.Clear();
        bottomMask.DOFade(1f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        foreach (var item in dotList)
            item.transform.DOScale(0f, 0.15f);
        yield return new WaitForSeconds(0.15f);

        winCoinsText.transform.parent.gameObject.SetActive(false);
        watchAdBtn.SetActive(false);
        closeDialogBtn.SetActive(false);
        tapCollider.enabled = true;
        
        foreach (var dot in dotList)
        {
            dot.transform.DOScale(1f, 0.15f);
            dot.RestartDot();
        }

        dotListIndex = 0;
        dotsBackground.DOLocalMoveY(1.709f, 0.25f, false);
        bottomMask.DOFade(1f, 0.15f);
        // Spinning again at full speed makes taps valid once more.
        speed = 1080f;
    }
}
