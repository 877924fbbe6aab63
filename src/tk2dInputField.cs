/*
 * Text field built from a TextMeshPro label and the device's on-screen keyboard. OnInputClick
 * opens the keyboard with the current text. Update polls the keyboard and, once the user is done,
 * copies the result into Text, filtered for one option. Setting Text checks the minimum length
 * again, which swaps the valid and invalid backgrounds and raises OnValidate.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine.UI;

public class tk2dInputField : MonoBehaviour
{
    public enum ValidationType
    {
        Standard,
        RemoveInvalidCharacters
    }

    [SerializeField]
    tk2dBaseSprite bgValidSprite;
    [SerializeField]
    tk2dBaseSprite bgInvalidSprite;

    [SerializeField]
    TextMeshPro nameText;

    [SerializeField]
    TextMeshPro placeholderText;

    /// <summary>
    /// Shortest text that counts as valid, so 0 makes any text valid.
    /// </summary>
    [SerializeField]
    int minLength;

    [SerializeField]
    InputField.LineType lineType;
    [SerializeField]
    InputField.InputType inputType;
    [SerializeField]
    TouchScreenKeyboardType keyboardType;
    [SerializeField]
    InputField.CharacterValidation characterValidation;
    [SerializeField]
    ValidationType validationType;

    /// <summary>
    /// Non-null only while a keyboard session is open and not yet applied.
    /// </summary>
    private TouchScreenKeyboard keyboard;

    public delegate void OnValidateEventHandler(tk2dInputField sender);
    /// <summary>
    /// Raised on every isValid assignment, even when the value doesn't change.
    /// </summary>
    public event OnValidateEventHandler OnValidate;

    private bool _isValid;

    public string Text
    {
        get
        {
            return nameText.text;
        }

        set
        {
            nameText.text = value;

            // Validity depends only on length: with minLength 3, "ab" is invalid and "abc" is
            // valid.
            isValid = Text.Length >= minLength;
        }
    }

    public bool isValid
    {
        get { return _isValid; }
        private set
        {
            _isValid = value;

            // Exactly one of the two backgrounds is active at a time.
            bgValidSprite.gameObject.SetActive(value);
            bgInvalidSprite.gameObject.SetActive(!value);

            if (OnValidate != null)
            {
                OnValidate(this);
            }
        }
    }

    private void Awake()
    {
        // The field starts on the valid background before any text is checked.
        bgValidSprite.gameObject.SetActive(true);
        bgInvalidSprite.gameObject.SetActive(false);
    }

    void Update()
    {
        if (keyboard != null)
        {
            if (keyboard.done)
            {
                if (validationType == ValidationType.RemoveInvalidCharacters)
                {
                    switch (characterValidation)
                    {
                        case InputField.CharacterValidation.Integer:
                            {
                                Text = keyboard.text;
                                break;
                            }
                        case InputField.CharacterValidation.Decimal:
                            {
                                Text = keyboard.text;
                                break;
                            }
                        case InputField.CharacterValidation.Alphanumeric:
                            {
                                // \W strips every non-word character, so "a b-c_1" becomes
                                // "abc_1". Only this option filters, and the other cases take the
                                // text as typed.
                                Text = Regex.Replace(keyboard.text, @"\W", string.Empty);
                                break;
                            }
                        case InputField.CharacterValidation.Name:
                            {
                                Text = keyboard.text;
                                break;
                            }
                        case InputField.CharacterValidation.EmailAddress:
                            {
                                Text = keyboard.text;
                                break;
                            }
                        default:
                            {
                                Text = keyboard.text;
                                break;
                            }
                    }
                }
                else
                {
                    // Standard validation keeps the keyboard text unchanged.
                    Text = keyboard.text;
                }

                if (placeholderText != null)
                {
                    // The placeholder shows only while Text is empty.
                    placeholderText.gameObject.SetActive(Text.Length == 0);
                }

                // Cleared so the finished result is applied only once.
                keyboard = null;
            }
        }
    }

    void OnInputClick()
    {
        // The arguments follow the field settings: autocorrect for AutoCorrect input, multiline
        // unless the field is SingleLine, secure entry for Password, no alert style, and the
        // placeholder's text as the hint.
        keyboard = TouchScreenKeyboard.Open(Text, keyboardType, inputType == InputField.InputType.AutoCorrect, lineType != InputField.LineType.SingleLine, inputType == InputField.InputType.Password, false, placeholderText != null ? placeholderText.text : string.Empty);
    }
}
