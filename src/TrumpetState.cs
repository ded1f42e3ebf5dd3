/*
 * Runs the trumpet sequence: after the start clip the cry sound plays, after the trumpet clip idle
 * is queued, and once the end clip stops it returns an idle state.
 */
using UnityEngine;
using PribeVia;

public class TrumpetState : ElephantState{

	private enum TYPE{
		START,
		TRUMPET,
		END,

	}

	TYPE type;

	public TrumpetState(){
	}

	public void enter(ElephantController controller){
		
		
		controller.setAnimation("StartIdle", "CrossFade");
		controller.setAnimation("IdleTrumpet", "CrossFadeQueued");
		controller.setAnimation("EndIdle", "CrossFadeQueued");

		type = TYPE.START;
    }
		
    public ElephantState update(ElephantController controller){

    	
    	// Each phase waits for its own clip to stop before moving on; until the last one does,
    	// null is returned.
    	switch(type){

    	case TYPE.START:
    		if(!controller.isAnimationPlaying("StartIdle")){
    			Tack.SingletonMonoBehaviour<AudioService>.Instance.PlaySe("cry", 1f);
    			this.type = TYPE.TRUMPET;
    		}
    		break;
    	case TYPE.TRUMPET:
    		if(!controller.isAnimationPlaying("IdleTrumpet")){
    			controller.setAnimation("Idle", "CrossFadeQueued");
    			this.type = TYPE.END;
    		}
    		break;
    	case TYPE.END:
    		if(!controller.isAnimationPlaying("EndIdle")){
    			return new IdleState();
    		}
    		break;
    	}


		return null;
    }
 }
