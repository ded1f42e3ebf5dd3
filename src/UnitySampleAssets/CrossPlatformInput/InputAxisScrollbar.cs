using UnityEngine;
using UnityEngine.UI;

namespace UnitySampleAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : Scrollbar
    {
        // Scrollbar variation of the AxisTouchButton script.
        // Performs the same basic function, but implemeented as a scrollbar for UI

        public string axis;                                     // The name of the axis to control with this scrollbar



        protected override void OnEnable()
        {
	        base.OnEnable();

            // add a listener to the scrollbar to detect when value is changed
            onValueChanged.AddListener(HandleInput);	
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            onValueChanged.RemoveListener(HandleInput);
        }


        private void HandleInput(float arg0)
        {
            // Maps the scrollbar's 0..1 value onto a -1..1 axis, so 0.75 gives 0.5 and the
            // midpoint gives 0.
            CrossPlatformInputManager.SetAxis(axis, (value*2) - 1);
        }

    }
}
