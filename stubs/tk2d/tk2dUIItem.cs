// Stand-in for tk2d's tk2dUIItem (no tk2d here): a button; a click sends its method, with the item, to its target.
// The start's `press` clicks it when a touch would reach it (object active, collider on).
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    public void SimulateClick()
    {
        if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0)
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
    }
}
