using UnityEngine;

/// <summary>
/// One page of the main menu, built around its window. SubScreenController slides the pages
/// sideways; the window keeps its own open/closed state.
/// </summary>
public class SubScreen : MonoBehaviour
{
	[SerializeField]
	protected WindowController window;

	public WindowController GetWindow
	{
		get
		{
			return this.window;
		}
	}

	/// <summary>
	/// Called by ScreenMain after it has applied a purchase, on the sub-screen that is showing.
	/// </summary>
	public virtual void OnPurchaseSuccess(string product)
	{
	}
}
