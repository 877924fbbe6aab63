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
        Set(dialogs, "dialogRate", Add<RateDialog>("RateDialog", dialogs.transform));
        Set(dialogs, "dialogSettings", Add<SettingsDialog>("SettingsDialog", dialogs.transform));
        Set(dialogs, "dialogTwoButton", Add<TwoButtonDialog>("TwoButtonDialog", dialogs.transform));
        Set(dialogs, "dialogPlayerInfo", Add<PlayerInfoDialog>("PlayerInfoDialog", dialogs.transform));
        Set(dialogs, "dialogLuckyWheel", Add<LuckyWheelDialog>("LuckyWheelDialog", dialogs.transform));
        Set(dialogs, "dialogRevive", Add<ReviveDialog>("ReviveDialog", dialogs.transform));
        Set(dialogs, "dialogBuyLives", Add<DialogBuyLives>("DialogBuyLives", dialogs.transform));
    }
}
