/*
 * Drives the elephant through one feeding. It walks fast to the food, pauses, then plays the
 * eating animation while the food is held at the nose. It adds fullness and waits for the
 * animation to end. Finally it hands control to TrumpetState if the elephant is now full, or to
 * IdleState otherwise.
 */
using UnityEngine;
using Tack;

public class EatState : ElephantState
{
	private enum TYPE : int{
		MOVE = 0,
		WAIT,
		EAT_START,
		EATING,
		EAT_FINISH_WAIT,
		EAT_FINISH,
		TRUMPET
	};
	
	/// <summary>
	/// Current phase; it advances only forward, one step per update call.
	/// </summary>
	private TYPE type;
	GameObject food;
	
	/// <summary>
	/// Shared by the WAIT and EATING phases and reset to 0 after each, so each phase measures its
	/// own half second.
	/// </summary>
	float elapsed_time;


	public void enter(ElephantController controller)
	{
		type = TYPE.MOVE;
		
		food = controller.food;
		controller.setAnimation ("Idle");
	}
	
	public ElephantState update(ElephantController controller)
	{
		switch(type)
		{
			case TYPE.MOVE:
				// walkTo returns false once the nose is within 1 unit of the food, which ends the
				// approach.
				bool is_move = controller.walkTo(food.transform.position, true);
				if(is_move)
				{
					controller.setAnimation ("Walk", "CrossFade");
				}else{
					controller.setAnimation ("Idle", "CrossFade");
					type = TYPE.WAIT;
				}
				break;
				
			case TYPE.WAIT:
				elapsed_time += Time.deltaTime;
				if(elapsed_time > 0.5f)
				{
					elapsed_time = 0;
					type = TYPE.EAT_START;
				}
				break;

			case TYPE.EAT_START:
				controller.eatPrepare();
				controller.setAnimation ("Eating");
				type = TYPE.EATING;
				break;
				
			case TYPE.EATING:
				elapsed_time += Time.deltaTime;
				if(elapsed_time > 0.5f)
				{
					controller.eat();
					elapsed_time = 0;
					type = TYPE.EAT_FINISH_WAIT;
				}
				break;

			// Playing Idle as a queued cross-fade lets Idle start only after Eating finishes.
			case TYPE.EAT_FINISH_WAIT:
				controller.setAnimation ("Idle", "CrossFadeQueued");
				if(!controller.isAnimationPlaying ("Eating") )
				{
					type = TYPE.EAT_FINISH;
				}
				break;

			// By this point the controller's food is already null (cleared in eat), so this phase
			// must not touch the food.
			case TYPE.EAT_FINISH:
				bool is_full = controller.eatFinish ();
				if(is_full)
					return new TrumpetState();
				else
					return new IdleState();

		}	
		return null;		
	}
}
