// Stand-in for DOTween's tk2d module (no DOTween here): colour, alpha and scale tweens on tk2d sprites, targeted at the sprite.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTk2d
    {
        public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration) =>
            DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration, target);

        public static Tweener DOColor(this tk2dBaseSprite target, Color endValue, float duration) =>
            Tweener.Create(() => target.color, c => target.color = c, endValue, duration, DOTween.L, target);

        public static Tweener DOScale(this tk2dBaseSprite target, Vector3 endValue, float duration) =>
            Tweener.Create(() => target.scale, s => target.scale = s, endValue, duration, DOTween.L, target);
    }
}
