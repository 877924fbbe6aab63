using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Parts that hide sections of the circle. They do not turn with the circle; with bRotate they
/// turn on their own through the speed list, each speed lasting the time at the same index.
/// </summary>
public class CoverControl : MonoBehaviour
{
    public const float FadeTime = 0.3f;

    [SerializeField]
    private tk2dSprite[] parts;

    private int activeCount;
    private CoverRotation coverRotation;
    private int rotIdx;
    private float actTime;
    private bool bMove;

    public void Init(List<Cover> coverParts, CoverRotation coverRotation)
    {
        this.coverRotation = coverRotation;
        bMove = false;
        rotIdx = 0;
        actTime = 0;
        transform.localEulerAngles = Vector3.zero;

        activeCount = 0;
        for (int i = 0; i < parts.Length; i++)
        {
            if (i < coverParts.Count)
            {
                parts[i].gameObject.SetActive(true);
                parts[i].transform.localEulerAngles = new Vector3(0, 0, coverParts[i].degrees);
                parts[i].color = new Color(parts[i].color.r, parts[i].color.g, parts[i].color.b, 1f);
                activeCount++;
            }
            else
                parts[i].gameObject.SetActive(false);
        }
    }

    public void SetMove(bool val)
    {
        bMove = val;
    }

    /// <summary>
    /// Fades the parts out to show the whole circle; returns the fade time.
    /// </summary>
    public float FadeOut()
    {
        for (int i = 0; i < activeCount; i++)
            parts[i].DOFade(0f, FadeTime);
        return FadeTime;
    }

    public void FadeIn()
    {
        for (int i = 0; i < activeCount; i++)
            parts[i].DOFade(1f, FadeTime);
    }

    private void Update()
    {
        if (!bMove || !coverRotation.bRotate || coverRotation.speeds.Count == 0)
            return;

        transform.Rotate(Vector3.forward * Time.smoothDeltaTime * coverRotation.speeds[rotIdx]);

        if (coverRotation.speeds.Count > 1 && rotIdx < coverRotation.times.Count)
        {
            actTime += Time.deltaTime;
            if (actTime >= coverRotation.times[rotIdx])
            {
                actTime -= coverRotation.times[rotIdx];
                rotIdx++;
                if (rotIdx >= coverRotation.speeds.Count)
                    rotIdx = 0;
            }
        }
    }
}
