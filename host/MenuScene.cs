// Scene Main's menu: ScreenMain's sub-screens and windows.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static void BuildMenu(ScreenMain main)
    {
        var pages = Add<SubScreenController>("SubScreenController", main.transform);
        main.subScreens = pages;
        LevelPicker(Page<SubScreen, ArcadeWindow>(pages, "screenArcade"));
        BonusPicker(Page<SubScreen, BonusWindow>(pages, "screenBonus"));
        EndlessPages(Page<SubScreen, EndlessWindow>(pages, "screenEndless"));
        MultiplayerPages(Page<SubScreen, MultiplayerWindow>(pages, "screenPins"));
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

    static LevelButtonItem[] levelButtons = new LevelButtonItem[0];
    static bool levelNamesHooked;

    /// <summary>The arcade window's stage wheel (7 stages) over two pages of 60 level buttons, shown when the window is open.</summary>
    static void LevelPicker(ArcadeWindow arcade)
    {
        var wheel = Add<WheelPanel>("wheel", Opened(arcade));
        Set(arcade, "wheel", wheel);
        Set(wheel, "items", Children<WheelItem>("stage", wheel.transform, 7));
        var content = Add<HorizontalScrollController>("contentController", wheel.transform);
        Set(wheel, "contentController", content);
        var levelPages = Children<HorizontalLevelItem>("levelPage", content.transform, 2);
        Set(content, "items", levelPages.ToArray<HorizontalScrollItem>());
        levelButtons = levelPages.SelectMany(page =>
        {
            LevelButtonItem[] levels = Children<LevelButtonItem>("levelButton", page.transform, 60);
            Set(page, "levels", levels);
            return levels;
        }).ToArray();
        if (!levelNamesHooked)
            EngineLoop.OnFrame += NameLevelButtons;
        levelNamesHooked = true;
    }

    /// <summary>Each shown level button is named after the level it starts, as its OnClicked counts it: Level65 is button 5 of stage 2.</summary>
    static void NameLevelButtons()
    {
        foreach (LevelButtonItem button in levelButtons.Where(b => b != null && b.gameObject.activeInHierarchy))
            button.name = "Level" + (((int)buttonStage.GetValue(button) - 1) * 60 + (int)buttonNumber.GetValue(button));
    }

    static readonly FieldInfo buttonStage = typeof(LevelButtonItem).GetField("stage", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly FieldInfo buttonNumber = typeof(LevelButtonItem).GetField("number", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>The bonus window's one tab over its page of flag buttons BonusLevel1, BonusLevel2, ... and the captions of locked groups.</summary>
    static void BonusPicker(BonusWindow bonus)
    {
        var content = Tabs(bonus, "tabBonus");
        var flags = Add<HorizontalBonusLevelItem>("bonusPage", content.transform);
        Set(content, "items", new HorizontalScrollItem[] { flags });
        LevelButtonItem[] levels = Children<LevelButtonItem>("BonusLevel", flags.transform, LevelHelper.FLAG_LABELS.Length);
        for (int i = 0; i < levels.Length; i++)
            levels[i].name = "BonusLevel" + (i + 1);
        Set(flags, "levels", levels);
        Set(flags, "texts", Children<LocalizedTextPro3D>("unlockText", flags.transform, HorizontalBonusLevelItem.borders.Length));
    }

    /// <summary>The endless window's tabs over its leaderboard page and its achievements page, a row an achievement.</summary>
    static void EndlessPages(EndlessWindow endless)
    {
        var content = Tabs(endless, "tabLeaderboard", "tabAchievements");
        var leaderboard = Add<HorizontalLeaderboardItem>("leaderboardPage", content.transform);
        var achievements = Add<HorizontalAchievementsItem>("achievementsPage", content.transform);
        var kinds = (GameServicesController.Achievement[])System.Enum.GetValues(typeof(GameServicesController.Achievement));
        AchievementUIItem[] rows = Children<AchievementUIItem>("achievement", achievements.transform, kinds.Length);
        for (int i = 0; i < rows.Length; i++)
            rows[i].achievement = kinds[i];
        Set(achievements, "items", rows);
        Set(content, "items", new HorizontalScrollItem[] { leaderboard, achievements });
    }

    /// <summary>The multiplayer window's tabs over its Playtomic leaderboard and its ranking page.</summary>
    static void MultiplayerPages(MultiplayerWindow multiplayer)
    {
        var content = Tabs(multiplayer, "tabMultiplayerLeaderboard", "tabRanking");
        var leaderboard = Add<HorizontalMultiplayerLeaderboardItem>("multiplayerLeaderboardPage", content.transform);
        // The top three, and the two ranks before the player, the player's and the six after.
        Set(leaderboard, "topPlayers", Children<PlayerUIItem>("topPlayer", leaderboard.transform, 3));
        Set(leaderboard, "players", Children<PlayerUIItem>("player", leaderboard.transform, 9));
        Set(content, "items", new HorizontalScrollItem[] { leaderboard, Add<HorizontalRankingItem>("rankingPage", content.transform) });
    }

    /// <summary>The window's tabs, buttons named names, over the scroll content that holds their pages.</summary>
    static HorizontalScrollController Tabs(WindowController window, params string[] names)
    {
        var tabs = Add<TabController>("tabs", Opened(window));
        Set(window, "tabs", tabs);
        Set(tabs, "tabs", names.Select(name => Button(name, tabs.transform, tabs.gameObject, "OnTabPressed").AddComponent<TabItem>()).ToArray());
        var content = Add<HorizontalScrollController>("content", tabs.transform);
        Set(tabs, "content", content);
        return content;
    }

    /// <summary>The window's opened group, where its content sits.</summary>
    static Transform Opened(WindowController window)
    {
        var opened = Add<AnimationController>("goOpenedState", window.transform);
        Set(window, "goOpenedState", opened);
        return opened.transform;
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
