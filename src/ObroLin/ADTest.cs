/*
 * Demo component that sets up an ADG banner and interstitial through ADService on Start. It shows
 * the banner at once and, through a coroutine, the interstitial five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Tack;

namespace ObroLin {
    public class ADTest : MonoBehaviour {

        // Use this for initialization
        void Start () {
            ADService.Instance.useBanner(ADService.TYPE.ADG);
            ADService.Instance.showBanner();

            ADService.Instance.useInterstitial(ADService.TYPE.ADG);

            StartCoroutine(interstitial());
        }


        private IEnumerator interstitial() {
            yield return new WaitForSeconds(5);
            ADService.Instance.showInterstitial();
        }

    }

}
