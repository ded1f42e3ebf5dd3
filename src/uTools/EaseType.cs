/*
 * Enums selecting an easing curve and a repeat style of Once, Loop or PingPong. EaseType uses
 * default numbering from none at 0, so inserting a member shifts every later value and any stored
 * ints.
 */
using UnityEngine;

namespace uTools
{
	public enum EaseType 
	{
		none,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInQuart,
        easeOutQuart,
        easeInOutQuart,
        easeInQuint,
        easeOutQuint,
        easeInOutQuint,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo,
        easeInCirc,
        easeOutCirc,
        easeInOutCirc,
        linear,
        spring,
        easeInBounce,
        easeOutBounce,
        easeInOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInElastic,
        easeOutElastic,
        easeInOutElastic,
        punch
	}

	public enum LoopStyle 
	{
		Once,
		Loop,
		PingPong	
	}
}
