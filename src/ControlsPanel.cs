/*
 * Keeps one of five panel items highlighted and switches the sub screen when another is chosen.
 * Init sets every item's look without animation and records the active item. After that, each
 * click handler animates the old item out and the new one in, then asks the SubScreenController to
 * change screen. ChaneAnim sends a switch from code to the same handlers. Init must run before any
 * click or ChaneAnim, since the handlers call methods on activeItem.
 */
using UnityEngine;
using SmartLocalization;
using DG.Tweening;

public class ControlsPanel : MonoBehaviour
{
	#region EXPOSED
	[SerializeField]
	private ControlsPanelItem itemEndless;
    [SerializeField]
    private ControlsPanelItem itemArcade;
    [SerializeField]
    private ControlsPanelItem itemBonus;
    [SerializeField]
    private ControlsPanelItem itemPins;
    [SerializeField]
    private ControlsPanelItem itemShop;
    [SerializeField]
    private SubScreenController subscrController;
	#endregion
	#region PRIVATE
    /// <summary>
    /// The item currently drawn as active; it stays null until Init sets it.
    /// </summary>
    private ControlsPanelItem activeItem;
	#endregion
	#region PROPERTIES

	#endregion
	#region METHODS
    /// <summary>
    /// Each item gets true only when it matches the argument, so exactly one item starts in the
    /// active look if the argument is one of the five values.
    /// </summary>
    public void Init(SubScreenController.Item activeItem) {
        itemEndless.Init(activeItem == SubScreenController.Item.Endless);
        itemArcade.Init(activeItem == SubScreenController.Item.Arcade);
        itemBonus.Init(activeItem == SubScreenController.Item.Bonus);
        itemPins.Init(activeItem == SubScreenController.Item.Pins);
        itemShop.Init(activeItem == SubScreenController.Item.Shop);
        SetActiveItem(activeItem);
    }
    /// <summary>
    /// Maps the enum to its item with no animation; any other value leaves the field unchanged.
    /// </summary>
    private void SetActiveItem(SubScreenController.Item item) {
        if(item == SubScreenController.Item.Arcade) {
            activeItem = itemArcade;
        }
        else if(item == SubScreenController.Item.Endless) {
            activeItem = itemEndless;
        }
        else if(item == SubScreenController.Item.Bonus) {
            activeItem = itemBonus;
        }
        else if(item == SubScreenController.Item.Pins) {
            activeItem = itemPins;
        }
        else if(item == SubScreenController.Item.Shop) {
            activeItem = itemShop;
        }
    }
    /// <summary>
    /// Lets code drive a switch as if the matching item were clicked, so the animation and the
    /// screen change go through the same path.
    /// </summary>
    public void ChaneAnim(SubScreenController.Item item) {
        if(item == SubScreenController.Item.Arcade) {
            OnArcadeClicked();
        }
        else if(item == SubScreenController.Item.Endless) {
            OnEndlessClicked();
        }
        else if(item == SubScreenController.Item.Bonus) {
            OnBonusClicked();
        }
        else if(item == SubScreenController.Item.Pins) {
            OnPinsClicked();
        }
        else if(item == SubScreenController.Item.Shop) {
            OnShopClicked();
        }
    }
	#endregion
	#region EVENT_HANDLERS
    /// <summary>
    /// Clicking the item that is already active does nothing, so the screen is not changed to
    /// itself. The old item animates out before the field is replaced, then the new one animates
    /// in.
    /// </summary>
    public void OnArcadeClicked() {
        if(activeItem != itemArcade) {
            activeItem.AnimateInactive();
            activeItem = itemArcade;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Arcade);
        }
    }
    public void OnBonusClicked() {
        if(activeItem != itemBonus) {
            activeItem.AnimateInactive();
            activeItem = itemBonus;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Bonus);
        }
    }
    public void OnEndlessClicked() {
        if(activeItem != itemEndless) {
            activeItem.AnimateInactive();
            activeItem = itemEndless;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Endless);
        }
    }
    public void OnPinsClicked() {
        if(activeItem != itemPins) {
            activeItem.AnimateInactive();
            activeItem = itemPins;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Pins);
        }
    }
    public void OnShopClicked() {
        if(activeItem != itemShop) {
            activeItem.AnimateInactive();
            activeItem = itemShop;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Shop);
        }
    }
	#endregion
}
