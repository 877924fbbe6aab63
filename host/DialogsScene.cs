// Scene Main's dialogs, as the Unity scene holds them.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static void BuildDialogs(DialogController dialogs)
    {
        Set(dialogs, "dialogPause", Add<PauseDialog>("PauseDialog", dialogs.transform));
        Set(dialogs, "dialogTutorial", Add<TutorialDialog>("TutorialDialog", dialogs.transform));
        var rate = Add<RateDialog>("RateDialog", dialogs.transform);
        Set(rate, "sprStars", Children<tk2dSprite>("star", rate.transform, 5));
        Set(dialogs, "dialogRate", rate);
        Set(dialogs, "dialogSettings", Add<SettingsDialog>("SettingsDialog", dialogs.transform));
        // The two dialogs DialogController.Awake does not hide are saved hidden.
        var twoButton = Add<TwoButtonDialog>("TwoButtonDialog", dialogs.transform);
        twoButton.gameObject.SetActive(false);
        Set(dialogs, "dialogTwoButton", twoButton);
        var info = Add<PlayerInfoDialog>("PlayerInfoDialog", dialogs.transform);
        var nameInput = Add<tk2dInputField>("nameInput", info.transform);
        Set(nameInput, "minLength", 1);
        Set(info, "nameInput", nameInput);
        Set(dialogs, "dialogPlayerInfo", info);
        Set(dialogs, "dialogLuckyWheel", BuildLuckyWheel(dialogs.transform));
        var revive = Add<ReviveDialog>("ReviveDialog", dialogs.transform);
        foreach (var (field, method) in new[] { ("buttonAd", "OnReviveAdClicked"), ("buttonCoins", "OnReviveClicked"), ("buttonNoInternet", "OnReviveNoInternetClicked") })
            Set(revive, field, Button(field, revive.transform, revive.gameObject, method));
        Set(dialogs, "dialogRevive", revive);
        Set(dialogs, "dialogBuyLives", BuildBuyLives(dialogs.transform));
    }

    static LuckyWheelDialog BuildLuckyWheel(Transform parent)
    {
        var dialog = Add<LuckyWheelDialog>("LuckyWheelDialog", parent);
        var wheel = Add<LuckyWheelController>("LuckyWheelController", dialog.transform);
        dialog.luckyWheelController = wheel;
        wheel.circle = Add<Transform>("circle", wheel.transform);
        wheel.circle.localPosition = new Vector3(0, 1, 0);
        wheel.textValues = Children<TextMeshPro>("value", wheel.circle, 15);
        // The win text's parent is the panel shown after the spin.
        wheel.winCoinsText = Add<TextMeshPro>("winCoinsText", Add<Transform>("winCoins", wheel.transform));
        var coins = Add<ParticleSystem>("coinParticles", wheel.transform);
        coins.gameObject.AddComponent<ParticleAttractor>();
        wheel.coinParticles = coins;
        // The dots wait below the wheel and fly to its bottom rim, which does not turn with it.
        wheel.dotsBackground = Add<Transform>("dotsBackground", wheel.transform);
        var landing = Add<Transform>("landingPoint", wheel.transform);
        landing.localPosition = new Vector3(0, -1.5f, 0);
        wheel.dotList = new List<LuckyDot>();
        foreach (LuckyDot dot in Children<LuckyDot>("dot", wheel.dotsBackground, 3))
        {
            dot.wheel = wheel.circle;
            dot.landingPoint = landing;
            dot.transform.localPosition = new Vector3(wheel.dotList.Count - 1, -5, 0);
            wheel.dotList.Add(dot);
        }
        return dialog;
    }

    static DialogBuyLives BuildBuyLives(Transform parent)
    {
        var lives = Add<DialogBuyLives>("DialogBuyLives", parent);
        lives.gameObject.SetActive(false);
        // ReloadButtons reads each button's collider and first child's sprite, and the price in the purchase's fourth child.
        foreach (var (name, method) in new[] { ("videoAdBtn", "OnLivesAdClicked"), ("coinsBtn", "OnLivesCoinsClicked"), ("inappBtn", "OnLivesInappClicked") })
        {
            var button = Button(name, lives.transform, lives.gameObject, method);
            Add<tk2dSlicedSprite>("sprite", button.transform);
            Set(lives, name, button.transform);
        }
        Children<TextMeshPro>("text", lives.inappBtn, 3);
        return lives;
    }
}
