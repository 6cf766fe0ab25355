/*
 * Fades the alpha of whichever of Image, SpriteRenderer, Text or CanvasGroup the object carries,
 * checked in that order, from from to to with Easing.changeValue. Start or start set currentParam_
 * and the time cursor t_. startTransition then begins at once or waits the delay through Invoke,
 * and Update moves t_ by frame time in direction dir_ until it hits 0 or the duration. At that end
 * the alpha snaps to the exact endpoint, and the tween type decides whether to stop, restart or
 * reverse. completeAction fires at each end, and oneTime removes the component after the first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TransitionAlpha : BaseTween
{
    public float from = 1;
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

    private bool isRunning_;

    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;
    private CanvasGroup canvasGroup_;

    private float t_;
    private int dir_ = 1;
    private Color temp_;

    private TransitionParams currentParam_;

    /// <summary>
    /// A CanvasGroup only has alpha, so its getter returns black with that alpha and its setter
    /// keeps only value.a. The object needs one of the four components, since the last branch reads
    /// canvasGroup_ unchecked.
    /// </summary>
    Color target
    {
        get
        {
            if (image_)
            {
                return image_.color;
            }
            if (spRend_)
            {
                return spRend_.color;
            }
            if (text_)
            {
                return text_.color;
            }
            return new Color(0, 0, 0, canvasGroup_.alpha);
        }

        set
        {
            if (image_)
            {
                image_.color = value;
            }
            else if (spRend_)
            {
                spRend_.color = value;
            }
            else if (text_)
            {
                text_.color = value;
            }
            else
            {
                canvasGroup_.alpha = value.a;
            }
        }
    }

    void Awake()
    {
        image_ = GetComponent<Image>();
        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();

    }

    // Use this for initialization
    void Start()
    {
        // create default parameters

        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;

            // Only the inspector values are used on start-up; transitionParams entries are reached
            // only through start with an index.
            startTransition();
        }

    }

    void Update()
    {
        if (!isRunning_)
            return;

        // dir_ is 1 forward and -1 in reverse, so t_ counts up from 0 to duration or down from
        // duration to 0.
        t_ += Time.deltaTime * dir_;

        temp_ = target;
        // Only alpha is eased, and reading target first keeps the current RGB. Example: from 1, to
        // 0, duration 1, no easing, t_ 0.25 gives alpha 0.75.
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        // Frame steps rarely land exactly on an end, so t_ may overshoot; the snap below writes
        // the exact endpoint.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // set the values at the end
            temp_ = target;
            temp_.a = (dir_ == 1 ? to : from) ;
            target = temp_;

            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Runtime listeners are cleared after firing, so a later run does not call
                    // them again.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Loop jumps back to the side it started from and keeps the same direction.
                    t_ = (dir_ == 1 ? 0f : currentParam_.duration);
                    temp_ = target;
                    temp_.a = (dir_ == 1 ? from : to);
                    target = temp_;

                    completeAction.Invoke();

                    // With useDelayInLoop each new cycle waits currentParam_.delay again; without
                    // it the next cycle runs on the following frame.
                    if (useDelayInLoop)
                    { // start transition again (delay will be used)
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    // PingPong holds t_ at the reached end and flips dir_, so the next frame runs
                    // back the other way.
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

            // oneTime destroys this component after the first end of any type, so Loop and
            // PingPong then run only one pass.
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
    /// A delay of zero or less starts on this frame and is stored as 0; a positive delay calls
    /// delayStart later by name.
    /// </summary>
    void startTransition()
    {
        if (currentParam_.delay <= 0f)
        {
            currentParam_.delay = 0f;
            isRunning_ = true;
        } else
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
    /// A trIndex of -1, or one past the array end, uses the inspector duration, delay and easing;
    /// with -1 the array is not read at all. Forward starts t_ at 0, and reverse starts at the
    /// duration and counts down. Example: start(false) with duration 2 begins at t_ 2 with alpha at
    /// to and ends at from.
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
    /// Sets alpha directly; a running tween overwrites it on its next frame.
    /// </summary>
    public void resetAlphaToBegin()
    {
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }

    public void resetAlphaToEnd()
    {
        temp_ = target;
        temp_.a = to;
        target = temp_;
    }
}
