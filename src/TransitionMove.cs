/*
 * Slides a RectTransform's anchoredPosition from from to to with Easing.changeVector2, measured
 * from its anchors rather than in world space. Start or start choose parameters and direction, and
 * startTransition waits any delay. Update then advances t_ and snaps to the endpoint when t_
 * reaches 0 or the duration. The tween type next stops, restarts or reverses the run,
 * completeAction fires, and oneTime removes the component.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// RequireComponent makes Unity provide a RectTransform, so the GetComponent in Awake finds one.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TransitionMove : BaseTween
{
    public Vector2 from;
    public Vector2 to;
    public float duration = 1;
    public float delay;

    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;

    public UnityEvent completeAction;

    public TransitionParams[] transitionParams;

    private bool isRunning_;

    private RectTransform rectTransform_;

    private float t_;
    private int dir_ = 1;

    private TransitionParams currentParam_;

    void Awake()
    {
        rectTransform_ = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {

        if (runOnStart)
        {
            // create default parameters
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;

            startTransition();
        }
    }
    
    void Update()
    {
        if (!isRunning_)
            return;

        t_ += Time.deltaTime * dir_;

        // Both axes share t_ and easing. Example: from (0,0) to (100,50) over 1 second with no
        // easing gives (50,25) at t_ 0.5.
        rectTransform_.anchoredPosition = Easing.changeVector2(from, to, t_, currentParam_.duration, currentParam_.easing);

        // Overshoot past either end is corrected by the snap to the exact endpoint below.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // set the values at the end
            rectTransform_.anchoredPosition = dir_ == 1 ? to : from;

            switch (type) {
                case TweenType.Once:
                    isRunning_ = false;
                    // added to preserve character selection
                    try
                    {
                        // Any exception thrown in this block is caught and discarded, and
                        // RemoveAllListeners is skipped when Invoke throws; the Loop and PingPong
                        // cases have no such guard.
                        completeAction.Invoke();
                        completeAction.RemoveAllListeners();
                    } catch(System.Exception)
                    {

                    }
                    break;
                case TweenType.Loop :
                    // Loop jumps back to the starting side and repeats in the same direction on
                    // the next frame.
                    t_ = (dir_ == 1 ? 0f : currentParam_.duration);
                    rectTransform_.anchoredPosition = dir_ == 1 ? from : to;

                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // PingPong holds t_ at the reached end and flips dir_ to run back.
                    t_ = (dir_ == 1 ? currentParam_.duration : 0f);
                    dir_ *= -1;

                    completeAction.Invoke();
                    break;
            }

            // oneTime removes the component after its first end, whatever the type.
            if (oneTime)
            {
                Destroy(this);
            }

        }
    }

    void delayStart()
    {
        isRunning_ = true;
    }

    /// <summary>
    /// A delay of zero or less starts on this frame; a positive delay calls delayStart later by
    /// name.
    /// </summary>
    void startTransition()
    {
        if (currentParam_.delay <= 0f)
        {
            currentParam_.delay = 0f;
            isRunning_ = true;
        }
        else
        {
            Invoke("delayStart", currentParam_.delay);
        }
    }

    public void playForward()
    {
        start(true);
    }

    public void playReverse()
    {
        start(false);
    }

    /// <summary>
    /// Uses the inspector values for trIndex -1 or past the array end, and otherwise that
    /// transitionParams entry; reverse starts t_ at the duration.
    /// </summary>
    public void start(bool forward = true, int trIndex = -1)
    {
        if (trIndex == -1 || trIndex >= transitionParams.Length) // if not using the transitionParams list
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            currentParam_ = transitionParams[trIndex];
        }

        t_ = forward ? 0 : currentParam_.duration;
        dir_ = (forward ? 1 : -1);

        startTransition();
    }

    /// <summary>
    /// Places the rect at an endpoint without changing t_ or whether a tween is running.
    /// </summary>
    public void resetPositionToBegin()
    {
        rectTransform_.anchoredPosition = from;
    }

    public void resetPositionToEnd()
    {
        rectTransform_.anchoredPosition = to;
    }
}
