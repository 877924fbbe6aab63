/*
 * One pin that is either waiting in a player's stack or stuck in the circle. InitPlayer gives it a
 * numbered head with no stick and no collider. InitCircle rotates it about the circle center,
 * pushes the head out along the stick and enables the collider. Setting ColorType picks the head
 * sprite and label color, and Type may then swap the number for a smile. InitPlayer sets ColorType
 * before Type because Type reads colorType to choose the smile sprite. Pins come from PinsPool and
 * are re-initialized on every use.
 */
using TMPro;
using UnityEngine;

public class GamePin : MonoBehaviour
{
    public const float MaxRadius = 0.33f;

    /// <summary>
    /// Sentinel ColorType values that skip the DataController.GameColors palette lookup and use
    /// fixed sprites instead.
    /// </summary>
    private const int ColorRandom = -2;

    private const int ColorNotAvailable = -3;

    [SerializeField]
    private tk2dBaseSprite stick;

    [SerializeField]
    private tk2dBaseSprite pinheadSprite;

    [SerializeField]
    private tk2dBaseSprite shineSprite;

    [SerializeField]
    private tk2dBaseSprite shadowSprite;

    [SerializeField]
    private TextMeshPro numberText;

    [SerializeField]
    private tk2dBaseSprite smileSprite;

    private AudioSource audioSource;

    private int number;

    private int colorType;

    private Pin.Type type;

    private CircleCollider2D collider;

    private float scale;

    public GameObject Pinhead
    {
        get
        {
            return pinheadSprite.gameObject;
        }
    }

    public int Number
    {
        get
        {
            return number;
        }
        private set
        {
            number = value;
            numberText.text = number.ToString();
        }
    }

    public int ColorType
    {
        get
        {
            return colorType;
        }
        // Turns the smile off and the number on first, so a reused Finisher pin shows a number
        // again unless Type re-enables the smile. Palette colors flagged as dark labels get a grey
        // number; all other colors get white.
        private set
        {
            smileSprite.gameObject.SetActive(false);
            numberText.gameObject.SetActive(true);
            colorType = value;
            switch (colorType)
            {
                case ColorRandom:
                    pinheadSprite.SetSprite("dots_colors");
                    pinheadSprite.color = Color.white;
                    numberText.color = Color.white;
                    shadowSprite.gameObject.SetActive(true);
                    shineSprite.gameObject.SetActive(true);
                    break;

                case ColorNotAvailable:
                    pinheadSprite.SetSprite("bubble");
                    pinheadSprite.color = Color.white;
                    numberText.color = Color.white;
                    shadowSprite.gameObject.SetActive(false);
                    shineSprite.gameObject.SetActive(false);
                    break;

                default:
                    pinheadSprite.SetSprite("dots_white");
                    pinheadSprite.color = DataController.GameColors.GetColorByName(colorType);
                    if (DataController.GameColors.IsDarkLabel(colorType))
                    {
                        numberText.color = new Color(0.62f, 0.62f, 0.62f);
                    }
                    else
                    {
                        numberText.color = Color.white;
                    }

                    shadowSprite.gameObject.SetActive(true);
                    shineSprite.gameObject.SetActive(true);

                    break;
            }
        }
    }

    public Pin.Type Type
    {
        get
        {
            return type;
        }
        // Only Finisher changes the visuals: it hides the number and shows a smile whose sprite
        // follows the current colorType's dark-label flag.
        private set
        {
            type = value;
            switch (type)
            {
                case Pin.Type.Finisher:
                    numberText.gameObject.SetActive(false);
                    smileSprite.gameObject.SetActive(true);
                    if (DataController.GameColors.IsDarkLabel(colorType))
                    {
                        smileSprite.SetSprite("smile_b");
                    }
                    else
                    {
                        smileSprite.SetSprite("smile_w");
                    }

                    break;
            }
        }
    }

    public bool hasStick
    {
        get
        {
            return stick.gameObject.activeSelf;
        }
        private set
        {
            stick.gameObject.SetActive(value);
        }
    }

    public bool hasCollider
    {
        get
        {
            return collider.enabled;
        }
        private set
        {
            collider.enabled = value;
        }
    }

    public float Scale
    {
        get
        {
            return scale;
        }
        // The stored value may exceed 1, but the transform is capped at 1; for example, 1.4 is
        // kept in scale while localScale stays at 1.
        set
        {
            scale = value;
            transform.localScale = Vector3.one * (scale > 1f ? 1f : scale);
        }
    }

    /// <summary>
    /// Caches the audio source and the head's collider; hasCollider reads the collider, so it must
    /// exist before any Init call.
    /// </summary>
    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        collider = Pinhead.GetComponent<CircleCollider2D>();
    }

    /// <summary>
    /// Plays only when the player's sound setting is on.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        if (DataController.PlayerData.IsSounds())
        {
            audioSource.PlayOneShot(clip, 1f);
        }
    }

    /// <summary>
    /// Puts the head back at the pivot, undoing any earlier circle placement, and restores full
    /// scale before applying color, type and number.
    /// </summary>
    public void InitPlayer(int color, Pin.Type type, int number)
    {
        Pinhead.transform.localPosition = Vector3.zero;
        Pinhead.transform.rotation = Quaternion.identity;
        Scale = 1f;
        ColorType = color;
        Type = type;
        Number = number;
        hasStick = false;
        hasCollider = false;
    }

    /// <summary>
    /// Clears the number text, so pins placed this way show no label.
    /// </summary>
    public void InitCircle(int color, float angle, float distance, float scale)
    {
        ColorType = color;
        numberText.text = string.Empty;
        InitCircle(angle, distance, scale);
    }

    /// <summary>
    /// The root rotates by angle about Z and the head sits distance units along local down, which
    /// is the stick's direction.
    /// </summary>
    public void InitCircle(float angle, float distance, float scale)
    {
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.forward * angle;
        Pinhead.transform.localPosition = Vector3.down * distance;
        Scale = scale;
        hasStick = true;
        hasCollider = true;
    }
}
