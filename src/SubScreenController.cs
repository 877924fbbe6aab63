using DG.Tweening;
using UnityEngine;

/// <summary>
/// The five pages of the main menu, laid out side by side in Item order and slid so the active one
/// sits at x 0. Endless and multiplayer stay locked below their unlock levels.
/// </summary>
public class SubScreenController : MonoBehaviour
{
	public enum Item
	{
		Arcade,
		Bonus,
		Endless,
		Pins,
		Shop
	}

	/// <summary>
	/// True while the pages slide; windows ignore taps meanwhile.
	/// </summary>
	public static bool IsScrolling = false;

	[SerializeField]
	private ControlsPanel controlsPanel;

	[SerializeField]
	private SubScreen screenArcade;

	[SerializeField]
	private SubScreen screenBonus;

	[SerializeField]
	private SubScreen screenEndless;

	[SerializeField]
	private SubScreen screenPins;

	[SerializeField]
	private ShopSubScreen screenShop;

	/// <summary>
	/// Distance between neighbouring pages, in local units.
	/// </summary>
	[SerializeField]
	private float screenWidth = 7.2f;

	[SerializeField]
	private float slideDuration = 0.3f;

	[HideInInspector]
	public Item activeItem;

	private ScreenManager manager;

	public ControlsPanel GetControlPanel
	{
		get
		{
			return this.controlsPanel;
		}
	}

	public SubScreen GetActiveScreen
	{
		get
		{
			return this.GetScreen(this.activeItem);
		}
	}

	public ShopSubScreen GetScreenShop
	{
		get
		{
			return this.screenShop;
		}
	}

	public ShopSubScreen GetShopSubScreen()
	{
		return this.screenShop;
	}

	private EndlessWindow EndlessWindow
	{
		get
		{
			return (EndlessWindow)this.screenEndless.GetWindow;
		}
	}

	private MultiplayerWindow MultiplayerWindow
	{
		get
		{
			return (MultiplayerWindow)this.screenPins.GetWindow;
		}
	}

	/// <summary>
	/// Runs on every show of the menu: all windows start closed, except the shop's when the shop is
	/// the page shown.
	/// </summary>
	public void Init(Item item, ScreenManager manager)
	{
		this.manager = manager;
		this.activeItem = item;
		SubScreenController.IsScrolling = false;
		this.controlsPanel.Init(item);
		for (int i = 0; i <= (int)Item.Shop; i++)
		{
			SubScreen screen = this.GetScreen((Item)i);
			screen.transform.DOKill(false);
			screen.transform.localPosition = new Vector3((i - (int)item) * this.screenWidth, screen.transform.localPosition.y, screen.transform.localPosition.z);
			screen.GetWindow.Init(WindowController.State.Closed);
		}
		// A window that has unlocked but not yet shown its unlock animation starts in the locked look,
		// and the animation plays when its page is first shown.
		int level = DataController.PlayerData.GetCurrentLevel();
		this.EndlessWindow.InitState(level < GameConfig.ENDLESS_UNLOCK_LEVEL || PlayerPrefs.GetInt(Keys.KEY_ENDLESSANIM, 0) == 0);
		this.MultiplayerWindow.InitState(level < GameConfig.MULTIPLAYER_UNLOCK_LEVEL || PlayerPrefs.GetInt(Keys.KEY_MULTIPLAYERANIM, 0) == 0);
		if (item == Item.Shop)
		{
			this.screenShop.GetWindow.SetState(WindowController.State.Opened, true);
		}
		this.PlayUnlockAnimation();
	}

	/// <summary>
	/// Called by ControlsPanel. Leaving the shop closes its window with the animation that brings the
	/// menu's offer, wheel and night theme buttons back; entering it opens it.
	/// </summary>
	public void ChangeScreen(Item item)
	{
		if (this.activeItem == Item.Shop && this.screenShop.GetWindow.CurrentState == WindowController.State.Opened)
		{
			this.screenShop.GetWindow.SetState(WindowController.State.Closed, true);
		}
		this.activeItem = item;
		if (item == Item.Shop)
		{
			this.screenShop.GetWindow.SetState(WindowController.State.Opened, true);
		}
		SubScreenController.IsScrolling = true;
		for (int i = 0; i <= (int)Item.Shop; i++)
		{
			Transform screen = this.GetScreen((Item)i).transform;
			screen.DOKill(false);
			Tweener move = screen.DOLocalMoveX((i - (int)item) * this.screenWidth, this.slideDuration, false);
			if (i == (int)item)
			{
				move.OnComplete(delegate()
				{
					SubScreenController.IsScrolling = false;
				});
			}
		}
		this.PlayUnlockAnimation();
	}

	/// <summary>
	/// Back closes the active page's window when it is open, otherwise it quits.
	/// </summary>
	public void OnBackPressed()
	{
		WindowController window = this.GetActiveScreen.GetWindow;
		if (window.CurrentState == WindowController.State.Opened)
		{
			window.SetState(WindowController.State.Closed, true);
			return;
		}
		this.manager.QuitApp();
	}

	/// <summary>
	/// No page starts a video of its own; the wheel's video has its own callback and the buy-lives
	/// video is handled by ScreenMain.
	/// </summary>
	public void OnRewardedVideoFinished()
	{
	}

	public void OnRewardedVideoUnFinished()
	{
	}

	private SubScreen GetScreen(Item item)
	{
		switch (item)
		{
		case Item.Bonus:
			return this.screenBonus;
		case Item.Endless:
			return this.screenEndless;
		case Item.Pins:
			return this.screenPins;
		case Item.Shop:
			return this.screenShop;
		default:
			return this.screenArcade;
		}
	}

	/// <summary>
	/// Each unlock animation plays once ever, the first time its page shows at or above the unlock
	/// level; the saved key marks it played.
	/// </summary>
	private void PlayUnlockAnimation()
	{
		int level = DataController.PlayerData.GetCurrentLevel();
		if (this.activeItem == Item.Endless && level >= GameConfig.ENDLESS_UNLOCK_LEVEL && PlayerPrefs.GetInt(Keys.KEY_ENDLESSANIM, 0) == 0)
		{
			PlayerPrefs.SetInt(Keys.KEY_ENDLESSANIM, 1);
			PlayerPrefs.Save();
			this.EndlessWindow.AnimateUnlock();
		}
		else if (this.activeItem == Item.Pins && level >= GameConfig.MULTIPLAYER_UNLOCK_LEVEL && PlayerPrefs.GetInt(Keys.KEY_MULTIPLAYERANIM, 0) == 0)
		{
			PlayerPrefs.SetInt(Keys.KEY_MULTIPLAYERANIM, 1);
			PlayerPrefs.Save();
			this.MultiplayerWindow.AnimateUnlock();
		}
	}
}
