/*
 * Contract for states driven by an ElephantController; update hands back an ElephantState.
 */
using UnityEngine;
using SimpleJSON;

public interface ElephantState {
	void enter(ElephantController controller);
	ElephantState update(ElephantController controller);
}
