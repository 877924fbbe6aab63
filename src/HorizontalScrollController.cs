/*
 * Flips between two scroll panels with a swipe: the shown one sits at activePosition and the other
 * waits hidden. Each swipe fills the waiting panel with new data and places it on the incoming
 * side. Both panels then tween over animLength seconds, and activeIdx and inActiveIdx are swapped.
 * The panel that just left is therefore the one reused on the next swipe.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using DG.Tweening;
using SmartLocalization.Editor;

public class HorizontalScrollController : MonoBehaviour
{
    [SerializeField]
    private HorizontalScrollItem[] items;
    [SerializeField]
    private Vector3 inactivePosition;
    [SerializeField]
    private Vector3 activePosition;
    [SerializeField]
    private Vector3 rotation;

    private int activeIdx;
    private int inActiveIdx;
    private float animLength = 0.2f;

    public void Init(int numberData)
    {
        items[0].gameObject.SetActive(true);
        items[0].transform.localPosition = activePosition;
        items[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        items[0].Init(numberData);

        // Init also works without a second panel; when there is one, it is parked at
        // inactivePosition and hidden.
        if (items.Length > 1)
        {
            items[1].transform.localPosition = inactivePosition;
            items[1].gameObject.SetActive(false);
        }
        activeIdx = 0;
        inActiveIdx = 1;
    }


    /// <summary>
    /// The new panel enters from inactivePosition while the old one leaves to the mirrored x
    /// position, rotating to -rotation; SwipeRight is the mirror image.
    /// </summary>
    public void SwipeLeft(int newNumberData)
    {
        //shows data on inactive item
        items[inActiveIdx].transform.localPosition = inactivePosition;
        items[inActiveIdx].gameObject.SetActive(true);
        items[inActiveIdx].Init(newNumberData);
        // Setting the start rotation before the tween makes the panel turn from rotation back to
        // zero.
        items[inActiveIdx].transform.localRotation = Quaternion.Euler(rotation);

        //rotate inactive in
        items[inActiveIdx].transform.DOLocalRotate(Vector3.zero, animLength, RotateMode.Fast);

        //rotate active item out
        items[activeIdx].transform.DOLocalMove(new Vector3(-inactivePosition.x, inactivePosition.y, inactivePosition.z), animLength);
        items[activeIdx].transform.DOLocalRotate(-rotation, animLength, RotateMode.Fast);
        items[inActiveIdx].transform.DOLocalMove(activePosition, animLength);

        //switch indexes, no animation here
        int temp = activeIdx;
        activeIdx = inActiveIdx;
        inActiveIdx = temp;
    }

    public void SwipeRight(int newNumberData)
    {
        //shows data on inactive item
        items[inActiveIdx].transform.localPosition = new Vector3(-inactivePosition.x,inactivePosition.y, inactivePosition.z);
        items[inActiveIdx].gameObject.SetActive(true);
        items[inActiveIdx].Init(newNumberData);
        items[inActiveIdx].transform.localRotation = Quaternion.Euler(-rotation);

        //rotate active item out
        items[activeIdx].transform.DOLocalMove(inactivePosition, animLength);
        items[activeIdx].transform.DOLocalRotate(rotation, animLength, RotateMode.Fast);

        //rotate inactive in
        items[inActiveIdx].transform.DOLocalMove(activePosition, animLength);
        items[inActiveIdx].transform.DOLocalRotate(Vector3.zero, animLength, RotateMode.Fast);

        //switch indexes, no animation here
        int temp = activeIdx;
        activeIdx = inActiveIdx;
        inActiveIdx = temp;
    }

    /// <summary>
    /// Only the shown panel is told to hide.
    /// </summary>
    public void HideAnim()
    {
        items[activeIdx].HideAnim();
    }
}
