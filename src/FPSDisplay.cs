/*
 * Keeps a smoothed frame time: each frame moves it 10% of the way toward Time.deltaTime.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
}
