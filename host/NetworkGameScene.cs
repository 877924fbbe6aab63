// Scene NetworkGame: the multiplayer match.
using System;
using System.Linq;
using System.Reflection;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static GameObject playerPrefab;
    static GamePin pinPrefab;

    static void BuildNetworkGame()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().orthographicSize = 10f;
        camera.AddComponent<tk2dCamera>();
        Sound();
        Add<AdsController>("AdsController", null);

        // A second manager, when the scene loads again, destroys itself in Awake; the first keeps its prefab.
        var network = Add<CPNetworkManager>("NetworkManager", null);
        network.matchSize = 2;
        // Prefabs are assets: made once, kept across loads.
        if (playerPrefab == null)
        {
            playerPrefab = PlayerPrefab();
            pinPrefab = PinPrefab();
        }
        network.playerPrefab = playerPrefab;
        var pool = Add<PinsPool>("PinsPool", null);
        pool.transform.position = new Vector3(20, 0, 0);
        Set(pool, "prefab", pinPrefab);
        Set(pool, "poolSize", 12);

        var game = Add<CPNGameManager>("GameManager", null);
        game.circle = MultiplayerCircle(game.transform);
        var tutorial = Add<TutorialDialog>("TutorialDialog", game.transform);
        var window = Add<Transform>("window", tutorial.transform);
        Set(tutorial, "window", window.gameObject);
        Set(tutorial, "textMessage", Add<TextMeshPro>("textMessage", window).gameObject.AddComponent<LocalizedTextPro3D>());
        Set(tutorial, "textTitle", Add<TextMeshPro>("textTitle", window).gameObject.AddComponent<LocalizedTextPro3D>());
        Set(game, "dialogTutorial", tutorial);
        Set(game, "dialogTutorialButton", Button("dialogTutorialButton", window, tutorial.gameObject, "OnButtonPressed"));

        var screens = Add<MultiplayerScreenManager>("MultiplayerScreenManager", null);
        Set(screens, "stateManager", game);
        var searching = Add<ScrSearching>("ScrSearching", screens.transform);
        Set(searching.gameObject.AddComponent<SearchAnimation>(), "sprAvatars", Children<tk2dBaseSprite>("avatar", searching.transform, 3).ToList());
        Set(screens, "searchingScreen", searching);
        var result = Add<ScrMultiplayerResult>("ScrMultiplayerResult", screens.transform);
        Set(result, "starsTop", Children<tk2dBaseSprite>("starTop", result.transform, 3));
        Set(result, "starsMid", Children<tk2dBaseSprite>("starMid", result.transform, 3));
        Set(result, "starsTopParticles", Children<ParticleSystem>("starTopParticles", result.transform, 3));
        Set(result, "starsMidParticles", Children<ParticleSystem>("starMidParticles", result.transform, 3));
        // The result texts are the TextMeshPro on their own object.
        Set(result, "textTopResut", Add<TextMeshPro>("textTopResult", result.transform).gameObject.AddComponent<LocalizedTextPro3D>());
        Set(result, "textMidResult", Add<TextMeshPro>("textMidResult", result.transform).gameObject.AddComponent<LocalizedTextPro3D>());
        // The OK button sends OnOkPressed to ScrMultiplayerResult; ScreenManager lives in Main, this one is left empty.
        Set(result, "goButtonConfirm", Add<tk2dUIItem>("buttonConfirm", result.transform).gameObject);
        Set(result, "manager", Unset<ScreenManager>());
        Set(screens, "goResult", result);
    }

    /// <summary>A reference the editor leaves empty: an object in no scene, so the auto-fill passes the field by.</summary>
    static T Unset<T>() where T : Component => (T)Activator.CreateInstance(typeof(T), true);

    static CircleController MultiplayerCircle(Transform parent)
    {
        var circle = Add<CircleController>("circle", parent);
        circle.transform.position = new Vector3(0, 1.9f, 0);
        var rotation = Add<Transform>("rotationParent", circle.transform);
        Set(circle, "rotationParent", rotation);
        Set(circle, "colorsController", Colors(rotation));
        Set(circle, "cover", Cover(circle.transform));
        Set(circle, "obstacleCircleController", Blocks(circle.transform));
        Set(circle, "positioner", Aim("positioner", circle.transform));
        foreach (string side in new[] { "obstaclesLocalPlayer", "obstaclesOpponentPlayer" })
        {
            var bars = Add<ObstacleControl>(side, circle.transform);
            Set(bars, "obstacles", new tk2dSlicedSprite[0]);
            Set(circle, side, bars);
        }
        var finisher = Add<FinisherEffect>("finisherEffect", circle.transform);
        Set(finisher, "sprites", Children<tk2dBaseSprite>("ray", finisher.transform, 4));
        Set(circle, "finisherEffect", finisher);
        return circle;
    }

    static GameObject PlayerPrefab()
    {
        var go = new GameObject("Player");
        go.AddComponent<UnityEngine.Networking.NetworkIdentity>();
        var player = go.AddComponent<CPNPlayerController>();
        var bar = Add<PlayerStateBar>("stateBar", go.transform);
        Set(bar, "starSprites", Children<tk2dBaseSprite>("star", bar.transform, 3));
        player.stateBar = bar;
        // The circle is the scene's; CPNGameManager hands it to each player.
        player.circle = Unset<CircleController>();
        return EngineLoop.MakePrefab(go);
    }

    static GamePin PinPrefab()
    {
        var go = new GameObject("GamePin");
        go.AddComponent<AudioSource>();
        var pin = go.AddComponent<GamePin>();
        var head = Add<tk2dSprite>("pinhead", go.transform);
        head.gameObject.layer = LayerMask.NameToLayer("DotsCollision");
        head.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
        Set(pin, "pinheadSprite", head);
        EngineLoop.MakePrefab(go);
        return pin;
    }
}
