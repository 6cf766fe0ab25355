/*
 * Tweens the whole colour of an Image, SpriteRenderer or Text, checked in that order, easing the
 * four channels separately with Easing.changeValue. Start or start pick parameters and direction,
 * and startTransition waits any delay through Invoke. Update then moves t_ until it reaches 0 or
 * the duration, snaps to the endpoint, and stops, loops or reverses by type. completeAction fires
 * at every end, and oneTime removes the component after the first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TransitionColor : BaseTween
{
    public Color from = Color.white;
    public Color to = Color.white;
    public float duration = 1;
    public float delay;

    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;

    public UnityEvent completeAction;

    public TransitionParams[] transitionParams;

    private bool isRunning_;

    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;

    private float t_;
    private int dir_ = 1;
    private Color temp_;

    private TransitionParams currentParam_;

    /// <summary>
    /// Falls through to Text when neither Image nor SpriteRenderer is present, so the object must
    /// carry one of the three.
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
            else
                return text_.color;
        }

        set
        {
            if (image_)
            {
                image_.color = value;
            }
            else if (spRend_) {
                spRend_.color = value;
            }
            else
                text_.color = value;
        }
    }

    void Awake()
    {
        image_ = GetComponent<Image>();
        spRend_ = GetComponent<SpriteRenderer>();
        text_ = GetComponent<Text>();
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

            startTransition();
        }

    }

    void Update()
    {
        if (!isRunning_)
            return;

        t_ += Time.deltaTime * dir_;

        // temp_ is rebuilt from from and to every frame, so the current colour is ignored.
        // Example: white to black over 1 second with no easing gives 0.5 on r, g and b at t_ 0.5,
        // while alpha stays 1.
        temp_.r = Easing.changeValue(from.r, to.r, t_, currentParam_.duration, currentParam_.easing);
        temp_.g = Easing.changeValue(from.g, to.g, t_, currentParam_.duration, currentParam_.easing);
        temp_.b = Easing.changeValue(from.b, to.b, t_, currentParam_.duration, currentParam_.easing);
        temp_.a = Easing.changeValue(from.a, to.a, t_, currentParam_.duration, currentParam_.easing);

        target = temp_;

        // t_ may pass the end by part of a frame; the snap below writes the exact endpoint colour.
        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // set the values at the end
            target = dir_ == 1 ? to : from;

            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Runtime listeners are cleared after firing, so a Once run notifies them a
                    // single time.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Loop resets to the starting colour and side and repeats on the next frame;
                    // this class has no option to wait the delay between cycles.
                    t_ = (dir_ == 1 ? 0f : currentParam_.duration);
                    target = dir_ == 1 ? from : to;

                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // PingPong holds t_ at the reached end and flips dir_, giving back-and-forth
                    // runs with no pause.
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

    /// <summary>
    /// Uses the inspector values when trIndex is -1 or past the array end, and otherwise that
    /// transitionParams entry. t_ then starts at 0 going forward or at the duration going back.
    /// This class has no playForward or playReverse wrapper, so callers pass the direction.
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
    /// Snaps the colour to an endpoint; a running tween overwrites it on its next frame.
    /// </summary>
    public void resetColorToBegining()
    {
        target = from;
    }

    public void resetColorToEnd()
    {
        target = to;
    }
}
