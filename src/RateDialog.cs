/*
 * Star-rating dialog. On show the stars pop in and pulse, and tapping a star fills that many
 * stars. OK saves the count and reports whether to go on to rating.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateDialog : BaseDialog
{
  [SerializeField]
  private tk2dBaseSprite[] sprStars;

  private int stars = 0;

  public override void SetMessage(string message){}

  public override void SetTitle(string title){}

  private void OnBackPressed()
  {
    onClickAction(BaseDialog.ResultState.Negative);
  }

  private void OnOkPressed()
  {
    PlayerPrefs.SetInt(Keys.KEY_RATESTARS, stars);
    // Zero stars or 4–5 stars give PositiveStarsRate, while 1–3 stars give PositiveStarsDontRate;
    // for example, 3 stars returns the don't-rate result.
    if(stars == 0 || stars >= 4)
      onClickAction(ResultState.PositiveStarsRate);
    else 
      onClickAction(ResultState.PositiveStarsDontRate);      
  }

  private void OnStar1Pressed(){
    SetStars(1);
  }

  private void OnStar2Pressed(){
    SetStars(2);
  }

  private void OnStar3Pressed(){
    SetStars(3);
  }

  private void OnStar4Pressed(){
    SetStars(4);
  }

  private void OnStar5Pressed(){
    SetStars(5);
  }

  private void SetStars(int count)
  {
    stars = count;
    // All star tweens share id 432, so this call stops the idle pulse and any earlier fill
    // animation before restarting. The filled stars then fade to 0.6 and back once, each starting
    // 0.1 s after the previous one.
    DOTween.Kill(432, false);
    for(int i = 0; i < count; i++){
      sprStars[i].color = Util.SetAlphaColor(sprStars[i], 1);
      sprStars[i].SetSprite("stars/1");
      sprStars[i].DOFade(.6f, 0.2f).SetLoops(2, LoopType.Yoyo).SetDelay(i*0.1f).SetId(432);
    }
    for(int i = count; i < sprStars.Length; i++){
      sprStars[i].color = Util.SetAlphaColor(sprStars[i], 1);
      sprStars[i].SetSprite("stars/0");
    }
  }

  public override void OnStart()
  {
    base.OnStart();
  }

  public override IEnumerator Show(DialogCallback callback)
  {
    // Runs the base show to completion, including any wait for another dialog, before resetting
    // the stars, scaling them up from zero and starting the endless pulse.
    yield return base.Show(callback);
    stars = 0;
    SetStars(0);
    for(int i = 0; i < sprStars.Length; i++)
    {
      sprStars[i].transform.localScale = Vector3.zero;
    }
    for(int i = 0; i < sprStars.Length; i++){
      sprStars[i].transform.DOScale(1.2f, 0.2f).SetEase(Ease.OutBack).SetDelay(0.3f + i*0.02f);
    }
    StartAnim();
  }

  private void StartAnim()
  {
    for(int i = 0; i < sprStars.Length; i++){
      sprStars[i].DOFade(.6f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetDelay(i*0.05f).SetId(432);
    }
  }

  public override float Hide()
  {
    return base.Hide();
  }
}
