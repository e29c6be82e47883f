using UnityEngine;

namespace Spine {
	public class PlatformHider : BaseClass {

		public bool hideOniOS;
		public bool hideOnAndroid;

		// -------------------------------------------------------------------------------------------------------

		public PlatformHider() { }

		// -------------------------------------------------------------------------------------------------------
		// virtual

		void OnEnable() {
#if UNITY_IOS
			if(hideOniOS){
				gc.SetActive(false);
			}
#else
			if(hideOnAndroid){
				gc.SetActive(false);
			}
#endif
		}
	}
}
