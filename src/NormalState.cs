/*
 * Wanders toward a random point in the area. It returns to IdleState on arrival or after a random
 * 5–15 seconds, and hands off to FreeState when joystick input appears.
 */
using UnityEngine;
using PribeVia;
using Tack;



public class NormalState : ElephantState {

	private Vector3 targetPosition;
	private bool is_run = false;

	float state_elapsed_time;

	public void enter (ElephantController controller)
	{
		targetPosition = GrowAreaManager.Instance.makeRandomPosition();
		
		state_elapsed_time = 0.0f;

		if(is_run)
			controller.setAnimation ("Run");
		else
			controller.setAnimation ("Walk");
		
	}
	
	public ElephantState update (ElephantController controller)
	{
		state_elapsed_time += Time.deltaTime;
		
		// A fresh threshold is drawn every frame, so the exit time is not fixed when the state is
		// entered.
		if(state_elapsed_time > Random.Range(5.0f, 15.0f))
			return new IdleState ();

		if (JoystickWrapper.hasInput ())
			return new FreeState();

		// True means the elephant is still moving; false means it has reached the target.
		bool isFinish;
		if(is_run)
			isFinish = controller.runTo (targetPosition);
		else
			isFinish = controller.walkTo (targetPosition);
			
		if(!isFinish)
		{
			return new IdleState ();
		}
		return null;
	}
}
