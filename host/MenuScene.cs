// Scene Main's menu: ScreenMain's sub-screens and windows.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenu(ScreenMain main)
    {
        var pages = Add<SubScreenController>("SubScreenController", main.transform);
        main.subScreens = pages;
        Page<SubScreen, ArcadeWindow>(pages, "screenArcade");
        Page<SubScreen, BonusWindow>(pages, "screenBonus");
        Page<SubScreen, EndlessWindow>(pages, "screenEndless");
        Page<SubScreen, MultiplayerWindow>(pages, "screenPins");
        var shop = Page<ShopSubScreen, ShopWindow>(pages, "screenShop");
        var noSpins = Add<CountdownAnimation>("contentShopNoSpins", shop.transform);
        noSpins.isLuckyWheelTimer = true;
        shop.contentShopNoSpins = noSpins.gameObject;
        shop.contentSpecialOffer = new GameObject("contentSpecialOffer");
        shop.contentSpecialOffer.transform.SetParent(shop.transform, false);
        Children<TextMeshPro>("offerText", shop.contentSpecialOffer.transform, 3);
        shop.contentSpecialOffer.AddComponent<CountdownAnimation>();
        main.livesButton = LivesButton(main.transform);
        // The night trial's countdown text sits in a box that the menu hides (its parent).
        main.tryNightThemeCountDownText = Add<TextMeshPro>("tryNightThemeCountDownText", Add<Transform>("tryNightThemeCountDown", main.transform));
    }

    static void BuildResult(ScreenResult result)
    {
        result.livesButton = LivesButton(result.transform);
    }

    /// <summary>A lives button: its first child shows the count, its countdown text is another child.</summary>
    static CountdownAnimation LivesButton(Transform screen)
    {
        var button = Add<CountdownAnimation>("livesButton", screen);
        Add<TextMeshPro>("livesCount", button.transform);
        return button;
    }

    static TWindow Page<TPage, TWindow>(SubScreenController pages, string field) where TPage : SubScreen where TWindow : WindowController
    {
        var page = Add<TPage>(field, pages.transform);
        var window = Add<TWindow>(typeof(TWindow).Name, page.transform);
        Set(page, "window", window);
        Set(pages, field, page);
        return window;
    }
}
