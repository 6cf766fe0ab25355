/*
 * Scales localScale from from to to with Easing.changeVector3, easing each axis separately. Start
 * or start choose parameters and direction, and startTransition waits any delay. Update advances
 * t_, snaps to the endpoint at either end, and then stops, loops or reverses by type, with
 * completeAction firing each time. oneTime removes the component after the first end.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionScale : BaseTween
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    public float delay;

    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;

    public UnityEvent completeAction;

    public TransitionParams[] transitionParams;

    private bool isRunning_;

    private RectTransform transform_;

    private float t_;
    private int dir_ = 1;

    private TransitionParams currentParam_;

    void Awake()
    {
        // Only a RectTransform is fetched, so the object must be a UI element or transform_ stays
        // null.
        transform_ = transform.GetComponent<RectTransform>();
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

        // Example: from (1,1,1) to (2,2,2) over 1 second with EaseOutQuad gives 1.75 on each axis
        // at t_ 0.5.
        transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

        // t_ may overshoot by part of a frame; the snap below writes the exact end scale.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // set the values at the end
            transform_.localScale = dir_ == 1 ? to : from;

            switch (type) {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Runtime listeners are cleared after firing, so a Once run notifies them a
                    // single time.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop :
                    // Loop returns to the starting scale and repeats in the same direction.
                    t_ = (dir_ == 1 ? 0f : currentParam_.duration);
                    transform_.localScale = dir_ == 1 ? from : to;

                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // PingPong holds t_ at the reached end and flips dir_.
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
    /// Sets the scale to an endpoint without stopping a running tween.
    /// </summary>
    public void resetPositionToBegin()
    {
        transform_.localScale = from;
    }

    public void resetPositionToEnd()
    {
        transform_.localScale = to;
    }
}
