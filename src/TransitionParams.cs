/*
 * Holds serializable tween timing and easing settings, plus an empty MonoBehaviour base.
 */
using UnityEngine;


[System.Serializable]
public class TransitionParams
{
	public float duration;
	public float delay;
	public EaseType easing;
}

public class BaseTween:MonoBehaviour{

}
