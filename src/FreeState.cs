/*
 * Lets the player steer the elephant with the joystick while input lasts, then returns it to
 * IdleState.
 */
using UnityEngine;
using Tack;
using PribeVia;

public class FreeState : ElephantState
{
	public void enter(ElephantController controller)
	{
		controller.setAnimation ("Walk");
	}

	public ElephantState update(ElephantController controller)
	{
		if (JoystickWrapper.hasInput ()) {
			// Raw axes map onto the ground plane, with Vertical driving z.
			Vector3 input = new Vector3(JoystickWrapper.GetAxisRaw("Horizontal"), 0, JoystickWrapper.GetAxisRaw("Vertical"));

			controller.setAnimation ("Walk");
			controller.walkBy(input);
			return null;
		}
		return new IdleState();
	}
}
