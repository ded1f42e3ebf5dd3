/*
 * Hosts the elephant's state machine and its movement, eating and animation helpers. Each frame,
 * Update clamps the elephant to the play area and asks the current state for a successor. A
 * non-null result replaces the state, calls its enter, and posts an onChangeAnimalState
 * notification carrying the new state. An onCreateFood notification interrupts whatever state is
 * running and starts an EatState on the food the food manager hands back.
 */
using UnityEngine;
using System.Collections;
using Tack;
using PribeVia;

public class ElephantController : AnimalBaseController
{
	/// <summary>
	/// Set only in onCreateFood and cleared to null in eat.
	/// </summary>
	public GameObject food {get; private set;}
	public GameObject nose;

	GrowModel growModel;
	GrowFoodManager foodManager;
	Animation _animation;

	ElephantState _state;
	
	/// <summary>
	/// Base speed; the actual speed is scaled by the object's x scale (see _makeMoveSpeed).
	/// </summary>
	private float MOVE_SPEED = 2.5f;
	private float ROTATION_SPEED = 20.0f;
	

	/// <summary>
	/// Multiplier for running: at scale 1, runTo moves at 2.5 × 2.5 = 6.25 and turns at 50.
	/// </summary>
	private float RUN_TIMES = 2.5f;

	protected new void Awake ()
	{
		// Runs the base setup before looking up the shared model and manager this class depends
		// on.
		base.Awake();
		growModel = FindObjectOfType<GrowModel>();
		foodManager = FindObjectOfType<GrowFoodManager>();
		_animation = GetComponent<Animation>();
		
		NotificationCenter.DefaultCenter.AddObserver(this, "onCreateFood");
	}
	
	void Start()
	{
		Vector3 pos = new Vector3(0, 0, -10.0f);
		// Past day 3 the elephant spawns at half a random area position instead of at (0, 0, -10).
		if(growModel.param.days>3)
			pos = GrowAreaManager.Instance.makeRandomPosition ()/2;
		transform.position = pos;
		
		// A hungry elephant (fullness under 50) starts in TrumpetState.
		if(growModel.param.fullness < 50.0f)
			_state = new TrumpetState();
		else
			_state = new NormalState();
		_state.enter(this);
		
		_notify();
	}
	
	void Update()
	{
		GrowAreaManager.Instance.clampPosition(gameObject);
		
		ElephantState new_state = _state.update(this);
		if(new_state != null)
		{
			_state = new_state;
			_state.enter(this);
			
			_notify();
		}
	}
	
	public bool walkTo(Vector3 targetPosition, bool is_fast = false)
	{
		// Distance is measured from the nose, not the body, and flattened to the ground plane.
		// Example: a target 3 units ahead gives sqrMagnitude 9, so the elephant moves; at 0.8
		// units it gives 0.64, so walkTo returns false.
		Vector3 dir = (targetPosition - _getNosePosition());
		dir.y = 0;
		if(dir.sqrMagnitude > 1.0f)
		{
			dir = dir.normalized;
			
			if(is_fast)
			{
				// Fast mode uses the forcing move variant and doubles both speed and turn rate.
				_moveBaseForce(dir, _makeMoveSpeed() * 2.0f);
				_lookAtBase(dir, ROTATION_SPEED * 2);
			}else{
				_moveBase(dir, _makeMoveSpeed());
				_lookAtBase(dir, ROTATION_SPEED);
			}
			return true;
		}
		return false;
	}
	
	public bool walkBy(Vector3 direction)
	{
		direction.y = 0;
		bool moveFlag = _moveBase(direction, _makeMoveSpeed());
		bool rotateFlag = _lookAtBase(direction, ROTATION_SPEED);
		// Reports false only when both the move and the turn calls return false.
		if(!moveFlag && !rotateFlag)
			return false;
		return true;
	}
	
	public bool runTo(Vector3 targetPosition)
	{
		Vector3 dir = (targetPosition - _getNosePosition());
		dir.y = 0;
		if(dir.sqrMagnitude > 1.0f)
		{
			dir = dir.normalized;
			_moveBase(dir, _makeMoveSpeed() * RUN_TIMES);
			_lookAtBase (dir, ROTATION_SPEED * RUN_TIMES);
			return true;
		}
		return false;
		
	}
	
	public bool runBy(Vector3 direction)
	{
		direction.y = 0;
		bool moveFlag = _moveBase(direction, _makeMoveSpeed() * RUN_TIMES);
		bool rotateFlag = _lookAtBase(direction, ROTATION_SPEED * RUN_TIMES);
		if(!moveFlag && !rotateFlag)
			return false;
		return true;
	}

	public void eatPrepare()
	{
		// Made kinematic so physics stops moving the food once it is attached.
		food.GetComponent<Rigidbody>().isKinematic = true;
		food.transform.localPosition = Vector3.zero;
		// Because worldPositionStays is false, the zeroed local position is kept relative to the
		// nose, so the food sits at the nose's origin.
		food.transform.SetParent (nose.transform, false);
	}

	public void eat()
	{
		// Each meal adds 20 fullness; eatFinish counts above 99 as full.
		growModel.attachFullness (20.0f);
		foodManager.removeFood (food);
		food = null;
	}

	public bool eatFinish()
	{
		bool is_finish = false;
		if (growModel.param.fullness > 99.0f)
			is_finish = true;
		
		// Posted whether or not the elephant is full.
		NotificationCenter.DefaultCenter.PostNotification (this, "onFinishEat");
		return is_finish;
	}
	
	public void setAnimation(string s, string type = null)
	{
		// A null or unrecognised type falls back to CrossFade.
		switch(type)
		{
			case "CrossFade":
				_animation.CrossFade(s);
				break;
			case "Play":
				_animation.Play(s);
				break;
			case "Blend":
				_animation.Blend(s);
				break;

			case "CrossFadeQueued":
				_animation.CrossFadeQueued(s);
				break;

			default:
				_animation.CrossFade(s);
				break;
		}
	}

	public bool isAnimationPlaying(string s)
	{
		return _animation.IsPlaying(s);
	}

	public void onAnimationFoot()
	{
		// The integer overload returns 0 or 1, so each footstep sound is chosen about half the
		// time.
		if(Random.Range(0, 2) == 1)
			AudioService.Instance.PlaySe("foot01", 1.0f);
		else
			AudioService.Instance.PlaySe("foot02", 1.0f);
	}

	void onCreateFood()
	{
		food = foodManager.getFood (this);
		_state = new EatState ();
		_state.enter(this);
		_notify ();
	}

	void OnCollisionEnter(Collision c)
	{
		Debug.Log ("A");
	}
	
	float _makeMoveSpeed()
	{
		// For example, localScale.x of 2 gives a walking speed of 5.
		return MOVE_SPEED * this.transform.localScale.x;
	}
	
	
	Vector3 _getNosePosition()
	{
		return nose.transform.position;
	}
	
	void _notify() {
		Hashtable userInfo = new Hashtable();
		userInfo.Add ("state", _state);
		NotificationCenter.DefaultCenter.PostNotification (this, "onChangeAnimalState", userInfo);
	}
}
