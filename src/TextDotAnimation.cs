/*
 * Appends a cycling run of dots to a TextMeshPro label. The text captured in Start gains one, two,
 * then three dots and then none, stepping every half second while the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshPro))]
public class TextDotAnimation : MonoBehaviour
{
    private TextMeshPro text;

    private string textValue;

    private void Start()
    {
        text = GetComponent<TextMeshPro>();

        // The starting text is stored once, so dots are always added to it and never pile onto
        // earlier dots.
        textValue = text.text;

        StartCoroutine(AnimateDots());
    }

    /// <summary>
    /// Deactivating the object ends the animation, so every later enable starts it again.
    /// </summary>
    private void OnEnable()
    {
        // The first OnEnable runs before Start, while text is still null, so only Start launches
        // the first loop.
        if (text != null)
        {
            StartCoroutine(AnimateDots());
        }
    }

    IEnumerator AnimateDots()
    {
        string dots = string.Empty;

        while (gameObject.activeSelf)
        {
            dots += ".";
            // Resetting at four dots gives the steps ".", "..", "..." and then the bare text.
            if (dots.Equals("...."))
            {
                dots = string.Empty;
            }

            text.text = textValue + dots;

            yield return new WaitForSeconds(0.5f);
        }
    }
}
