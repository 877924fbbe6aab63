// Scene Main's play screen: the arcade and endless controllers with their circle, dots, obstacles and aim marker.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    static void BuildGameplay(ScreenGameplay game)
    {
        Set(game, "gameArcade", BuildController<ArcadeController>(game, 12));
        Set(game, "gameEndless", BuildController<EndlessController>(game, 10));
        // HideCoins hides the coin text's parent.
        game.coinsText = Add<TextMeshPro>("coinsText", Add<Transform>("coins", game.transform));
    }

    static T BuildController<T>(ScreenGameplay screen, int dots) where T : GameplayController
    {
        var controller = Add<T>(typeof(T).Name, screen.transform);
        var pool = Add<DotsPool>("DotsPool", controller.transform);
        pool.transform.position = new Vector3(20, 0, 0);
        var list = new List<GameDot>();
        for (int i = 0; i < dots; i++)
            list.Add(Dot("Dot" + i, pool.transform));
        pool.Dots = list;
        Set(controller, "dotsPool", pool);
        controller.throwController = Add<ThrowDotController>("ThrowDotController", controller.transform);
        controller.throwController.transform.position = new Vector3(0, -4.6f, 0);
        var circle = Add<CircleControl>("CircleControl", controller.transform);
        circle.transform.position = new Vector3(0, 1.81f, 0);
        Set(controller, "circle", circle);
        var rotation = Add<Transform>("rotationParent", circle.transform);
        Set(circle, "rotationParent", rotation);
        Set(circle, "colorsController", Colors(rotation));
        Set(circle, "cover", Cover(circle.transform));

        var bars = Add<ObstacleControl>("ObstacleControl", controller.transform);
        bars.transform.position = new Vector3(0, -3.5f, 0);
        var barSprites = Children<tk2dSlicedSprite>("bar", bars.transform, 2);
        foreach (var bar in barSprites)
        {
            bar.gameObject.layer = LayerMask.NameToLayer("DotsCollision");
            bar.gameObject.AddComponent<BoxCollider2D>();
        }
        Set(bars, "obstacles", barSprites);
        Set(controller, "obstacleController", bars);

        Set(controller, "obstacleCircleController", Blocks(circle.transform));
        var aim = Aim("PositionerController", controller.transform);
        aim.transform.position = new Vector3(0, 1.81f, 0);
        Set(controller, "positionerController", aim);
        return controller;
    }

    static GameDot Dot(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.layer = LayerMask.NameToLayer("DotsCollision");
        go.AddComponent<CircleCollider2D>().radius = 0.3f;
        go.AddComponent<AudioSource>();
        var dot = go.AddComponent<GameDot>();
        dot.stick = new GameObject("stick");
        dot.stick.transform.SetParent(go.transform, false);
        return dot;
    }

    #region Circle parts (also the match's circle)

    static CircleColorsControl Colors(Transform rotation)
    {
        var colors = rotation.gameObject.AddComponent<CircleColorsControl>();
        Set(colors, "partsLayer1", Children<tk2dSprite>("part1_", rotation, 8));
        Set(colors, "partsLayer2", Children<tk2dSprite>("part2_", rotation, 8));
        Set(colors, "decors", new tk2dSprite[0]);
        return colors;
    }

    static CoverControl Cover(Transform circle)
    {
        var cover = Add<CoverControl>("CoverControl", circle);
        Set(cover, "parts", Children<tk2dSprite>("cover", cover.transform, 4));
        return cover;
    }

    static ObstacleCircleControl Blocks(Transform circle)
    {
        var blocks = Add<ObstacleCircleControl>("ObstacleCircleControl", circle);
        Set(blocks, "itmObjects", Children<tk2dSprite>("chunk", blocks.transform, 20));
        Set(blocks, "itmParents", Children<ObstacleCircleItem>("block", blocks.transform, 4));
        return blocks;
    }

    static PositionerController Aim(string name, Transform parent)
    {
        var aim = Add<PositionerController>(name, parent);
        Set(aim, "sprites", Children<Transform>("aim", aim.transform, 3).Select(t => t.gameObject).ToArray());
        return aim;
    }

    #endregion
}
