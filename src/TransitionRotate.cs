/*
 * Spins the object about its Z axis from the from angle to the to angle, in degrees, writing
 * Vector3.forward scaled by Easing.changeValue into eulerAngles. Because the whole vector is
 * replaced, X and Y rotation are set to 0 while the tween writes. Timing, snapping and end
 * handling follow the other transition components. useDelayInLoop makes Loop and PingPong wait the
 * delay again before each new cycle.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionRotate : BaseTween
{
    public float from;
    public float to;
    public float duration = 1;
    public float delay;

    public bool runOnStart = true;
    public bool oneTime = true;
    public bool useDelayInLoop;
    public TweenType type;
    public EaseType easing;

    public UnityEvent completeAction;

    public TransitionParams[] transitionParams;

    private Transform transform_;

    private bool isRunning_;

    private float t_;
    private int dir_ = 1;

    private TransitionParams currentParam_;

    void Awake()
    {
        // Caches the Transform for Update and the reset methods.
        transform_ = transform;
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

        // Angles are not wrapped, so 0 to 720 turns twice. Example: 0 to 90 over 1 second with no
        // easing sets Z to 45 at t_ 0.5.
        transform_.eulerAngles = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing) * Vector3.forward;

        // t_ may overshoot by part of a frame; the snap below writes the exact end angle.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // set the values at the end
            transform_.eulerAngles = (dir_ == 1 ? Vector3.forward * to : Vector3.forward * from);

            switch (type) {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Runtime listeners are cleared after firing, so a Once run notifies them a
                    // single time.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop :
                    // Loop returns to the starting angle and keeps the same direction.
                    t_ = (dir_ == 1 ? 0f : currentParam_.duration);
                    transform_.eulerAngles = (dir_ == 1 ? Vector3.forward * from : Vector3.forward * to);

                    completeAction.Invoke();

                    if (useDelayInLoop)
                    { // start transition again (delay will be used)
                        // With useDelayInLoop the tween pauses and waits currentParam_.delay
                        // before the next cycle starts.
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    // PingPong holds t_ at the reached end and flips dir_ to turn back.
                    t_ = (dir_ == 1 ? currentParam_.duration : 0f);
                    dir_ *= -1;

                    completeAction.Invoke();

                    if (useDelayInLoop)
                    { // start transition again (delay will be used)
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
            }

            // oneTime removes the component after its first end, so loops then run only once.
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
    /// Sets the Z angle straight to from, which also clears X and Y rotation.
    /// </summary>
    public void resetAlphaToBegin()
    {
        transform_.eulerAngles = Vector3.forward * from;
    }

    /// <summary>
    /// Sets the Z angle straight to to, which also clears X and Y rotation.
    /// </summary>
    public void resetAlphaToEnd()
    {
        transform_.eulerAngles = Vector3.forward * to;
    }
}
