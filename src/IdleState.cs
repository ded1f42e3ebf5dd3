/*
 * Plays the idle animation, then returns a normal state after a random wait or a free state on
 * joystick input; otherwise it returns null.
 */
using UnityEngine;
using PribeVia;


public class IdleState : ElephantState{

	float state_elapsed_time;

	public IdleState(){
	}

	public void enter(ElephantController controller){
      
		this.state_elapsed_time = 0.0f;
		controller.setAnimation("Idle", null);
    }
		
    public ElephantState update(ElephantController controller){

    	this.state_elapsed_time += Time.deltaTime;
		// A threshold between 5 and 15 seconds is redrawn each frame, so once 15 seconds have
		// passed the wait always ends.
		if(this.state_elapsed_time > UnityEngine.Random.Range(5.0f, 15.0f)){
				
					return new NormalState();
		}


			if(Tack.JoystickWrapper.hasInput()){
				return new FreeState();
			}
      
		return null;
    }
 }
