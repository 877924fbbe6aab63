/// <summary>
/// Pause dialog whose buttons report Continue or Menu through the stored callback; title and
/// message are ignored.
/// </summary>
public class PauseDialog : BaseDialog
{
    public void OnContinueClicked()
    {
        onClickAction(ResultState.Continue);
    }

    public void OnMenuClicked()
    {
        onClickAction(ResultState.Menu);
    }

    public override void SetMessage(string message)
    {
    }

    public override void SetTitle(string title)
    {
    }
}
