/*
 * Runs one ball-like dot through its throw, its attachment and its rotation onto a circle, and
 * reports each finished phase through OnDotAction. Throw moves the dot in a straight line and
 * fires ThrowCollision or ThrowCompleted. AddToCircle parents it and re-enables its collider.
 * StartToRotateToTarget then drives Update to swing the dot around a center until ConnectComplete
 * fires. The static isCollided flag is shared by every dot, so one collision halts all throws in
 * progress until outside code clears it.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using DG.Tweening;

public class GameDot : MonoBehaviour
{

    [UnityEngine.HideInInspector]
    public GameObject stick;

    public enum ActionType
    {
        ThrowCollision,
        ThrowCompleted,
        ConnectComplete
    }

    public delegate void DotAction(GameDot dot, ActionType action, Collider2D[] coll = null, bool player2 = false);
    public event DotAction OnDotAction;

    [SerializeField]
    private tk2dSprite imgDot;
    [SerializeField]
    private TextMeshPro textNumber;

    private int colorType;
    private float degrees;
    public Vector3 connectDirection;
    private AudioSource audioSource;

    public int ColorType { get { return colorType; } }
    public float Degrees { get { return degrees; } }
    private bool isChecked;
    public bool IsChecked { get { return isChecked; } set { isChecked = value; } }
    private string number;
    public string Number { get { return number; } }
    /// <summary>
    /// Shared by all dots. Any thrown dot that hits sets it, and every running throw loop then
    /// stops.
    /// </summary>
    public static bool isCollided = false;

    private float connectSpeed;
    private float degreesDiff;
    public float DegreesDiff { get { return degreesDiff; } }
    private bool bSelfRotate;
    private float actDegreesDiff;
    private Transform rotationParent;
    public bool player2;
    /// <summary>
    /// 1 enlarges the dot while it is above y = 0, 2 enlarges it while it is below, and 0 keeps the
    /// normal scale (see Update).
    /// </summary>
    public int isMega;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void Init(int color, bool showStick, string number, float degrees)
    {
        // Pooled dots are reused, so scale, rotation, mega state and the flags are all reset here.
        transform.localScale = Vector3.one;
        isMega = 0;
        SetOrderLayout("dots");
        this.number = number;
        imgDot.transform.localScale = Vector3.one;
        colorType = color;
        this.degrees = degrees;
        transform.rotation = Quaternion.identity;
        stick.SetActive(showStick);
        SetNumber(number);
        SetColor();

        isChecked = false;
        bSelfRotate = false;
    }

    public void InitPosition(Transform parentObj, Vector3 position, bool global = false)
    {
        transform.parent = parentObj;
        if (!global)
            transform.localPosition = position;
        else
            transform.position = position;
    }

    public void InitRotation(float zRot)
    {
        transform.rotation = Quaternion.Euler(0, 0, zRot);
    }

    public void PlaySound(AudioClip clip)
    {
        if (DataController.PlayerData.IsSounds())
            audioSource.PlayOneShot(clip, 1f);
    }

    private void SetNumber(string number)
    {
        if (number == string.Empty)
            textNumber.gameObject.SetActive(false);
        else
        {
            textNumber.gameObject.SetActive(true);
            textNumber.text = number;
        }
    }

    public void AddToCircle(Transform parentObj, bool showStick)
    {
        GetComponent<CircleCollider2D>().enabled = true;
        transform.parent = parentObj;
        stick.SetActive(showStick);
        // Stores the attached angle so that StartToRotateToTarget can measure from it.
        degrees = transform.localEulerAngles.z;
    }

    public void StartToRotateToTarget(int idx, float targetDegrees, Transform rotationParent, bool player2 = false)
    {
        this.rotationParent = rotationParent;
        actDegreesDiff = 0;
        this.player2 = player2;
        // Forward rotates toward increasing angles and wraps past 360. For example, degrees 300
        // and target 30 give 30 + 60 = 90. When degrees equals target, both branches give a full
        // 360 turn.
        if (connectDirection == Vector3.forward)
        {
            if (targetDegrees > degrees)
                degreesDiff = targetDegrees - degrees;
            else
                degreesDiff = targetDegrees + (360 - degrees);
            // Speed scales with the distance, so the turn time stays fixed: 100/350 ≈ 0.29 s here
            // and 100/450 ≈ 0.22 s in the other branch.
            connectSpeed = 350f * (degreesDiff / 100f);
        }
        else
        {
            if (targetDegrees < degrees)
                degreesDiff = degrees - targetDegrees;
            else
                degreesDiff = degrees + (360 - targetDegrees);
            connectSpeed = 450f * (degreesDiff / 100f);
        }
        bSelfRotate = true;
    }

    public void SetColorType(int colorType)
    {
        this.colorType = colorType;
        SetColor();
    }

    public void SetMega(int val)
    {
        textNumber.text = "M";
        isMega = val;
    }

    private void SetColor()
    {
        // -2 is the rainbow code. It uses a multicolored sprite with no tint, and any other code
        // tints a white sprite.
        if (colorType != -2)
        {
            imgDot.SetSprite("dots_white");
            imgDot.color = DataController.GameColors.GetColorByName(colorType);

            if (DataController.GameColors.IsDarkLabel(colorType))
                textNumber.color = new Color(0.62f, 0.62f, 0.62f);
            else
                textNumber.color = Color.white;
        }
        else if (colorType == -2)
        {
            imgDot.SetSprite("dots_colors");
            imgDot.color = Color.white;
            textNumber.color = Color.white;
        }
    }

    public void ChangeRainbowTo(int newColor)
    {
        // Only rainbow dots take the new color, and others keep theirs.
        if (ColorType == -2)
        {
            this.colorType = newColor;
            SetColor();
        }
    }

    public void Throw(PositionerController pc, bool upDown = false)
    {
        StartCoroutine(ThrowCoroutine(pc, upDown));
    }

    private IEnumerator ThrowCoroutine(PositionerController pc, bool upDown = false)
    {
        bool isCollision = false;
        bool move = true;
        // The collider stays off during flight, so the overlap queries cannot return this dot
        // itself. AddToCircle turns it back on.
        GetComponent<CircleCollider2D>().enabled = false;
        Collider2D[] colliders = null;
        if (!upDown)
        {
            while (this.transform.position.y < pc.GetFinalPosition() && move && !isCollided)
            {
                // Moves up at 25 units per second until the final height, which is clamped so the
                // dot never passes it.
                transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 25f * Time.smoothDeltaTime, this.transform.position.z);
                if (transform.position.y > pc.GetFinalPosition())
                {
                    transform.position = new Vector3(transform.position.x, pc.GetFinalPosition(),transform.position.z);
                    move = false;
                }
                // A 0.33 radius overlap on the DotsCollision layer counts as a hit. The loop
                // breaks before yielding so the hit is handled in the same frame.
                colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f, 1 <<  LayerMask.NameToLayer("DotsCollision"));
                if (colliders.Length > 0)
                {
                    isCollision = true;
                    isCollided = true;
                    break;
                }
                yield return null;
            }
        }
        else
        {
            // Mirror of the upward case for the second player: moves down to the negative final
            // height.
            while (this.transform.position.y > -pc.GetFinalPosition() && move && !isCollided)
            {

                transform.position = new Vector3(this.transform.position.x, this.transform.position.y - 25f * Time.smoothDeltaTime, this.transform.position.z);
                if (transform.position.y < -pc.GetFinalPosition())
                { 
                    transform.position = new Vector3(transform.position.x, -pc.GetFinalPosition(), transform.position.z);
                    move = false;
                }
                colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f, 1 <<  LayerMask.NameToLayer("DotsCollision"));
                if (colliders.Length > 0)
                {
                    isCollision = true;
                    isCollided = true;
                    break;
                }
                yield return null;
            }
        }

        // A last check at the resting spot, which also covers a loop that exited at the target or
        // never ran.
        colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f, 1 << LayerMask.NameToLayer("DotsCollision"));
        if (colliders.Length > 0)
        {
            isCollided = true;
            isCollision = true;
        }

        if (isCollision)
        {
            if (OnDotAction != null)
                OnDotAction(this, ActionType.ThrowCollision, colliders, upDown);
        }
        else if (!isCollided)
        {
            if (OnDotAction != null)
                OnDotAction(this, ActionType.ThrowCompleted, player2: upDown);
        }
    }

    private void Update()
    {
        // Keeps the sprite upright while the parent transform rotates.
        imgDot.transform.rotation = Quaternion.identity;

        if (bSelfRotate)
        {
            if (actDegreesDiff < degreesDiff)
            {
                transform.RotateAround(rotationParent.position, connectDirection, Time.smoothDeltaTime * connectSpeed);
                // The last step may overshoot degreesDiff slightly, because each frame adds its
                // full increment.
                actDegreesDiff += Time.smoothDeltaTime * connectSpeed;
                if (actDegreesDiff >= degreesDiff)
                {
                    bSelfRotate = false;
                    OnDotAction(this, ActionType.ConnectComplete, player2: player2);
                }
            }
            else
            {
                bSelfRotate = false;
                OnDotAction(this, ActionType.ConnectComplete, player2: player2);
            }
        }

        if (isMega == 1)
        {
            if (this.transform.position.y > 0)
                this.transform.localScale = Vector3.one * 1.5f;
            else
                this.transform.localScale = Vector3.one;
        }
        else if (isMega == 2)
        {
            if (this.transform.position.y < 0)
                this.transform.localScale = Vector3.one * 1.5f;
            else
                this.transform.localScale = Vector3.one;
        }
    }

    public void AnimateScale(int loops, float delay)
    {
        imgDot.transform.DOScale(Vector3.one * 1.4f, 0.1f).SetLoops(loops, LoopType.Yoyo).SetDelay(delay);
    }

    public void AnimateColor(int circleColor, float delay)
    {
        Color circleCurrColor = DataController.GameColors.GetColorByName(circleColor);
        // Four yoyo loops of 0.1 s each end back at the starting color after 0.4 s, and the scale
        // pulse runs in step with them.
        imgDot.DOColor(circleCurrColor, 0.1f).SetLoops(4, LoopType.Yoyo).SetDelay(delay);
        AnimateScale(4, delay);
    }

    public void SetOrderLayout(string name)
    {
        imgDot.GetComponent<Renderer>().sortingLayerName = name;
        textNumber.GetComponent<Renderer>().sortingLayerName = name;
    }
}
