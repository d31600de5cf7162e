/*
 * Window controller with an empty initialization step that keeps the context given at open time in
 * ContextObj.
 */
using Assets.Scripts.Windows.Extensions;

namespace Assets.Scripts.Core.View.Window {
	public class BaseWindowController : PuppetBaseWindowController {
		public object ContextObj;

		protected internal override void InitializeWindow() {
		}

		protected internal override void PrepareToOpenWindow(object context) {
			ContextObj = context;
		}
	}
}
