/*
 * Profile dialog for choosing one of ten avatars and entering a name. Init loads the saved avatar
 * and name. OK saves both and reports Positive only when the name field is valid, and the confirm
 * button's sprite tracks that validity.
 */
using UnityEngine;

public class PlayerInfoDialog : BaseDialog
{
  private const int AvatarsCount = 10;

  [SerializeField]
  private tk2dBaseSprite avatarSprite;
  [SerializeField]
  private tk2dInputField nameInput;
  [SerializeField]
  private tk2dBaseSprite confirmButton;

  private int currentAvatar;

  public int CurrentAvatar
  {
	get { return currentAvatar; }
	// Setting the avatar also swaps the displayed sprite, so every change of avatar goes through
	// this setter.
	private set
	{
	  currentAvatar = value;
      avatarSprite.SetSprite(GetAvatarSpriteName(currentAvatar));
	}
  }

  public static string GetAvatarSpriteName(int avatar)
  {
    return "avatars/" + avatar;
  }

  public override void SetMessage(string message)
  {
  }

  public override void SetTitle(string title)
  {
  }

  private void Awake()
  {
	// Re-skins the confirm button whenever the field revalidates.
	nameInput.OnValidate += delegate(tk2dInputField sender) 
	{
		confirmButton.SetSprite(sender.isValid ? "play_icon_bg/0" : "play_icon_bg/2");
	};
  }

  public void Init()
  {
	CurrentAvatar = ZPlayerPrefs.GetInt(Keys.KEY_PLAYER_AVATAR, 0, true);
    if(ZPlayerPrefs.HasKey(Keys.KEY_PLAYER_NAME))
    {
    	nameInput.Text = ZPlayerPrefs.GetString(Keys.KEY_PLAYER_NAME, string.Empty);
    }
	confirmButton.SetSprite(nameInput.isValid ? "play_icon_bg/0" : "play_icon_bg/2");
  }

  public void OnOkPressed()
  {
	if(nameInput.isValid) 
	{
	    ZPlayerPrefs.SetInt(Keys.KEY_PLAYER_AVATAR, CurrentAvatar);
    	ZPlayerPrefs.SetString(Keys.KEY_PLAYER_NAME, nameInput.Text);
		onClickAction(ResultState.Positive);
	}
	else
	{
		nameInput.Text = nameInput.Text;
	}
  }

  public void OnLeftArrowPressed()
  {
    // Avatars wrap around: left from 0 goes to 9, and right from 9 goes to 0.
    if(CurrentAvatar > 0)
    {
      CurrentAvatar -= 1;
    }
    else
    {
      CurrentAvatar = AvatarsCount - 1;
    }
  }

  public void OnRightArrowPressed()
  {
    if(CurrentAvatar < AvatarsCount - 1)
    {
      CurrentAvatar += 1;
    }
    else
    {
      CurrentAvatar = 0;
    }
  }
}
