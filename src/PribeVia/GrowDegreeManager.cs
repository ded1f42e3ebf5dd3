/*
 * Awards titles: on model-change, food and capture notifications it compares counters against the
 * title master list. The first time a threshold is reached, it saves an earned flag, posts a
 * title-change notification and queues a ticker message. Food notifications also track consecutive
 * feeding days.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Tack;

namespace PribeVia {
// クリア条件監視
public class GrowDegreeManager : MonoBehaviour {

	GrowModel growModel;

	List<GrowMasterService.DegreeMaster> degreeMasterList;

	void Awake(){
      
		this.growModel = GameObject.FindObjectOfType<GrowModel>();
		this.degreeMasterList = SingletonMonoBehaviour<GrowMasterService>.Instance.getDegreeMasterList ();

		NotificationCenter.DefaultCenter.AddObserver (this, "onChangeGrowModel");
		NotificationCenter.DefaultCenter.AddObserver (this, "onCreateFood");
		NotificationCenter.DefaultCenter.AddObserver (this, "onTakeCapture");
	}

	void onChangeGrowModel(){

		// A dead animal earns no day or size titles.
		if (this.growModel.param.isDead) {
			return;
		}

		List<GrowMasterService.DegreeMaster> daysMasterList = (from d in this.degreeMasterList
			where d.type == GrowMasterService.DegreeMaster.TYPE.DAYS
			select d).ToList ();

		List<GrowMasterService.DegreeMaster> sizeMasterList = (from d in this.degreeMasterList
			where d.type == GrowMasterService.DegreeMaster.TYPE.SIZE
			select d).ToList ();
      

		foreach (GrowMasterService.DegreeMaster d in daysMasterList) {
			this._check (d, this.growModel.param.days);
		}

		foreach (GrowMasterService.DegreeMaster d in sizeMasterList) {
			// Size is truncated before comparing, e.g. 1999.9 counts as 1999.
			this._check (d, (int)this.growModel.param.size);
		}
	}

	void onCreateFood(){

		// The saved count is only read here, not incremented.
		int foodCount = SaveWrapper.getInt (GrowSaveKey.FOOD_COUNT);

		List<GrowMasterService.DegreeMaster> foodMasterList = (from d in this.degreeMasterList
			where d.type == GrowMasterService.DegreeMaster.TYPE.FOOD
			select d).ToList ();

		foreach (GrowMasterService.DegreeMaster d in foodMasterList) {
			this._check (d, foodCount);
		}

		int currentFoodDays = this.growModel.param.days;
		// Defaults to day 1 when no feeding day is saved yet.
		int lastFoodDays = SaveWrapper.getInt (GrowSaveKey.LAST_FOOD_DAYS, 1);

		// Feeding on the day after the last saved one extends the streak: last 4 and current 5
		// raise the count and save 5. Same-day feedings change nothing.
		if (currentFoodDays - lastFoodDays == 1) {
			int continueFoodDaysCount = SaveWrapper.getInt (GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT);
			continueFoodDaysCount++;
			SaveWrapper.setInt (GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT, continueFoodDaysCount);
			SaveWrapper.setInt (GrowSaveKey.LAST_FOOD_DAYS, currentFoodDays);

			List<GrowMasterService.DegreeMaster> continueFoodMasterList = (from d in this.degreeMasterList
				where d.type == GrowMasterService.DegreeMaster.TYPE.CONTINUE
				select d).ToList ();

			foreach (GrowMasterService.DegreeMaster d in continueFoodMasterList) {
				this._check (d, continueFoodDaysCount);
			}
		
		}
		else if (currentFoodDays - lastFoodDays > 1) {
			// A gap of two or more days restarts the count at 0 without checking streak titles.
			SaveWrapper.setInt (GrowSaveKey.CONTINUE_FOOD_DAYS_COUNT, 0);
			SaveWrapper.setInt (GrowSaveKey.LAST_FOOD_DAYS, currentFoodDays);
		}
	}

	void onTakeCapture(){

		int captureCount = SaveWrapper.getInt (GrowSaveKey.CAPTURE_COUNT);

		List<GrowMasterService.DegreeMaster> captureMasterList = (from d in this.degreeMasterList
			where d.type == GrowMasterService.DegreeMaster.TYPE.CAPTURE
			select d).ToList ();

		foreach (GrowMasterService.DegreeMaster d in captureMasterList) {
			
			this._check (d, captureCount);
		}
	}

	void _check(GrowMasterService.DegreeMaster m, int v){
      
		// A title is reached at or above its threshold; the saved flag per id makes each award
		// happen once, however often later checks pass.
		if (v >= m.value) {

			string key = GrowSaveKey._DEGREE_ID_ + m.id;

			if (!SaveWrapper.getBool (key)) {
				SaveWrapper.setBool (key, true);
				NotificationCenter.DefaultCenter.PostNotification (this, "onChangeDegree");

				GrowTickerManager.Ticker ticker = GrowTickerManager.create ();
				ticker.message = "称号「" + m.title + "」を獲得！";
				SingletonMonoBehaviour<GrowTickerManager>.Instance.addTail (ticker);
			}
          
		}
	}
}

}
