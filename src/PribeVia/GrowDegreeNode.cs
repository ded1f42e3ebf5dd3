/*
 * One row of the titles list: it shows an earned title, its description and a check mark if it is
 * the saved selection, or a placeholder if unearned. onClickToggle flips the check and saves or
 * clears the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Tack;

namespace PribeVia {
public class GrowDegreeNode : MonoBehaviour {

	Transform title;
	Transform description;
	Transform toggle;
	Transform check;

	Text titleText;
	Text descriptionText;

	GrowMasterService.DegreeMaster degreeMaster;

	void Awake () {
      
		// Child names must match the row's hierarchy; a missing child makes the later lookups
		// throw.
		this.title = this.transform.FindChild ("Title");
		this.description = this.transform.FindChild ("Description");
		this.toggle = this.transform.FindChild ("Toggle");
		this.check = this.toggle.FindChild ("Check");

		this.titleText = this.title.GetComponent<Text> ();
		this.descriptionText = this.description.GetComponent<Text> ();
	}

	/// <summary>
	/// Must run before render or a click, since both read degreeMaster.
	/// </summary>
	public void init(GrowMasterService.DegreeMaster m){
      
		this.degreeMaster = m;
		this._render ();
	}

	/// <summary>
	/// Re-reads saved state, so a row whose selection was replaced elsewhere loses its check mark.
	/// </summary>
	public void render(){

		this._render ();
	}

	/// <summary>
	/// The check mark is the selection state; selecting saves this id, deselecting deletes the
	/// saved setting even if another title was saved. A title not yet earned can't be selected.
	/// </summary>
	public void onClickToggle(){
      
		if (!SaveWrapper.getBool (GrowSaveKey._DEGREE_ID_ + this.degreeMaster.id)) {
			return;
		}
		this._toggle ();

		if (this._isSelected ()) {
			SaveWrapper.setString (GrowSaveKey.DEGREE_SETTING, this.degreeMaster.id);
			NotificationCenter.DefaultCenter.PostNotification (this, "onChangeDegree");
		} else {
			SaveWrapper.deleteKey (GrowSaveKey.DEGREE_SETTING);
			NotificationCenter.DefaultCenter.PostNotification (this, "onChangeDegree");
		}
	}

	void _render(){

		string key = GrowSaveKey._DEGREE_ID_ + this.degreeMaster.id;

		if (SaveWrapper.getBool (key)) {
			this.titleText.text = this.degreeMaster.title;
			this.descriptionText.text = "(" + this.degreeMaster.description + ")";

			string degree = SaveWrapper.getString (GrowSaveKey.DEGREE_SETTING);
			// Only the row whose id equals the saved selection is checked; with no setting, every
			// earned row is unchecked.
			if (!string.IsNullOrEmpty(degree) && degree == this.degreeMaster.id) {
				this._select (true);
			} else {
				this._select (false);
			}

		} else {
			this.titleText.text = "???";
			this.descriptionText.text = string.Empty;
		}
	}

	void _toggle(){
      
		this._select (!_isSelected ());
	}

	void _select(bool is_on){
      
		this.check.gameObject.SetActive (is_on);
	}

	bool _isSelected(){
      
		// The check object's active flag is itself the selection state.
		return this.check.gameObject.activeSelf;
	}
}

}
