/*
 * Drives a stage picker laid out as a wheel, with items 45° apart around the current stage.
 * OnClick starts a drag, Update passes the drag angle to every item, and OnRelease either turns
 * the wheel one step or springs it back. Stage numbers wrap, so stage 1 and the last stage are
 * neighbours. After a turn, the items now at ±45° decide the numbers of the items at ±90°, and
 * contentController follows the new currStage.
 */
using DG.Tweening;
using UnityEngine;



public class WheelPanel : MonoBehaviour
{
    [SerializeField]
    private WheelItem[] items;

    [SerializeField]
    private HorizontalScrollController contentController;

    private bool isClicked;
    private float startX;
    private float diff;
    private int currStage;
    /// <summary>
    /// Set from LevelHelper.GetTotalEpisodes and used as the wrap limit for stage numbers.
    /// </summary>
    private int totalStages;

    private Camera c;

    public void Init(int currStage)
    {
        c = Camera.main;

        this.currStage = currStage;
        totalStages = LevelHelper.GetTotalEpisodes();

        contentController.Init(currStage);

        // items[0] is the centre slot. Items 1–3 go left at 45°, 90° and 135°, and items 4–6 go
        // right at −45°, −90° and −135°, so items needs at least seven entries.
        items[0].Init(currStage, 0);

        int number = currStage;
        int itemsIterator = 1;

        // init items on the left
        for(int i = 1; i < 4; i++)
        {
            // Wraps below 1: with currStage 2 and 10 stages, the left side gets 1, 10, 9.
            number--;
            if(number == 0)
            {
                number = totalStages;
            }

            items[itemsIterator].Init(number, 45 * i);
            itemsIterator++;
        }

        number = currStage;

        // init items on the right
        for(int i = 1; i < 4; i++)
        {
            // Wraps past the total: with currStage 9 and 10 stages, the right side gets 10, 1, 2.
            number++;
            if(number > totalStages)
            {
                number = 1;
            }

            items[itemsIterator].Init(number, -45 * i);
            itemsIterator++;
        }
    }

    public void HideContentAnim()
    {
        contentController.HideAnim();
    }

    private void SetOffsetOnSwipe(float offset)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetOffset(offset);
        }
    }

    void Update()
    {
        if(isClicked)
        {
            if (c == null)
            {
                c = Camera.main;
            }
            // diff is in world units, measured from the x where the press began.
            diff = c.ScreenToWorldPoint(Input.mousePosition).x - startX;

            // A drag becomes −9° per world unit, so dragging right turns the items toward negative
            // angles.
            SetOffsetOnSwipe(diff * -45 / 5);
        }
    }

    public void OnClick()
    {
        isClicked = true;
        diff = 0f;

        if(c == null)
        {
            c = Camera.main;
        }
        startX = c.ScreenToWorldPoint(Input.mousePosition).x;
    }

    public void OnRelease()
    {
        isClicked = false;

        // This uses the same mapping as Update, so a drag longer than about 1.11 world units
        // passes the ±10° threshold.
        float offset = diff *-45 / 5;

        // With no movement the release counts as a tap: a tap left of world x = 0 turns right, and
        // any other tap turns left.
        if (diff == 0f)
        {
            if(c.ScreenToWorldPoint(Input.mousePosition).x < 0)
            {
                SwipeRight();
            }
            else
            {
                SwipeLeft();
            }
        }
        else if (offset < -10f)
        {
            SwipeRight();
        }
        else if (offset > 10f)
        {
            SwipeLeft();
        }
        else
        {
            SwipeBack();
        }
    }

    private void SwipeLeft()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundWheel);

        int pos45 = 0;
        int posMinus45 = 0;

        for (int i = 0; i < items.Length; i++)
        {
            items[i].SwipeLeft();

            if(items[i].Rotation == 45f)
            {
                pos45 = items[i].StageNumber;
            }

            // After the turn, the item at 0° holds the new current stage.
            if(items[i].Rotation == 0)
            {
                currStage = items[i].StageNumber;
            }

            if(items[i].Rotation == -45)
            {
                posMinus45 = items[i].StageNumber;
            }
        }

        // The items at ±45° are the new neighbours, and InitHidden renumbers the ±90° items just
        // beyond them.
        InitHidden(pos45, posMinus45);

        // Runs after currStage is updated, so the content follows the new centre stage.
        contentController.SwipeLeft(currStage);
    }

    private void SwipeRight()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundWheel);

        int pos45 = 0;
        int posMinus45 = 0;

        for(int i = 0; i < items.Length; i++)
        {
            items[i].SwipeRight();

            if (items[i].Rotation == 45)
            {
                pos45 = items[i].StageNumber;
            }

            if (items[i].Rotation == 0)
            {
                currStage = items[i].StageNumber;
            }

            if (items[i].Rotation == -45f)
            {
                posMinus45 = items[i].StageNumber;
            }
        }

        InitHidden(pos45, posMinus45);

        contentController.SwipeRight(currStage);
    }

    private void SwipeBack()
    {
        for(int i = 0; i < items.Length; i++)
        {
            items[i].SwipeBack();
        }
    }

    private void InitHidden(int leftNumber, int rightNumber)
    {
        for(int i = 0; i < items.Length; i++)
        {
            if(items[i].Rotation == -90)
            {
                // Takes the number after the right neighbour and wraps: neighbour 10 of 10 gives
                // 1.
                int number = rightNumber + 1 <= totalStages ? rightNumber + 1 : 1;
                items[i].Init(number);
            }

            if(items[i].Rotation == 90)
            {
                // Takes the number before the left neighbour and wraps: neighbour 1 gives
                // totalStages.
                int number = leftNumber - 1 == 0 ? totalStages : leftNumber - 1;
                items[i].Init(number);
            }
        }
    }
}
