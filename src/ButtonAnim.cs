/*
 * Turns left-mouse presses on this object's collider into a two-state press animation that
 * subclasses supply. Update raycasts on mouse down and reports Pressed only on a hit, while any
 * mouse release reports Normal. ChangeSprite drops repeated states, so each subclass hook runs
 * once per change.
 */
using UnityEngine;

public abstract class ButtonAnim : MonoBehaviour {

    public enum State
    {
        Normal,
        Pressed
    }

    [SerializeField]
    protected tk2dBaseSprite[] sprites;

    Collider coll;

    private State currState;

    private Camera c;

    private void Awake()
    {
        c = Camera.main;
        coll = GetComponent<Collider>();
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Ray ray = c.ScreenPointToRay(Input.mousePosition);
            RaycastHit rhit;

            // Hits farther than 100 world units along the ray don't count as a press.
            if(coll.Raycast(ray, out rhit, 100.0f))
            {
                ChangeSprite(State.Pressed);
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            ChangeSprite(State.Normal);
        }
    }

    private void ChangeSprite(State nextState)
    {
        // currState starts as Normal, so a release with no press before it calls neither hook.
        if (nextState == currState) return;

        currState = nextState;

        if (currState == State.Normal)
        {
            SetNormalState();
        }
        else if (currState == State.Pressed)
        {
            SetClickedState();
        }
    }

    protected abstract void SetNormalState();

    protected abstract void SetClickedState();
}
