// Stand-in for DOTween's enums and callback delegate (DG.Tweening; no DOTween here): only the values src/ names.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Numbers match the real enum so serialized values keep their meaning.
    public enum Ease
    {
        Unset = 0, Linear = 1, InSine = 2, OutSine = 3, InOutSine = 4,
        InQuad = 5, OutQuad = 6, InOutQuad = 7,
        InBack = 26, OutBack = 27, InOutBack = 28, OutBounce = 30
    }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
}
