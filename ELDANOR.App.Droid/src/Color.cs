/*
 * Updates Android resource ids on first use of this uninstantiable Color class.
 */
#pragma warning disable 1591

namespace ELDANOR.App.Droid {
	public partial class Resource {
		public partial class Color {
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color() {
			}
		}
	}
}
