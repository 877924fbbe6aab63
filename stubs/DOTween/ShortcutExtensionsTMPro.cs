// Stand-in for DOTween's TextMesh Pro module (no DOTween here): alpha and font size tweens on TextMeshPro, targeted at the text.
using TMPro;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPro
    {
        public static Tweener DOFade(this TextMeshPro target, float endValue, float duration) =>
            DOTween.ToAlpha(() => target.color, c => target.color = c, endValue, duration, target);

        public static Tweener DOFontSize(this TextMeshPro target, float endValue, float duration) =>
            Tweener.Create(() => target.fontSize, s => target.fontSize = s, endValue, duration, DOTween.L, target);
    }
}
