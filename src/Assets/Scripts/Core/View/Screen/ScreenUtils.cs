/*
 * Converts ScreenID values to string IDs and back. Undefined maps to "UNDEF", and any string that
 * cannot be parsed maps to Undefined.
 */
namespace Assets.Scripts.Core.View.Screen {
	public static class ScreenUtils {
		public static string Undefined = "UNDEF";

		public static string ToStringID(this ScreenID screenEnumID) {
			if (screenEnumID == ScreenID.Undefined) {
				return Undefined;
			}
			return screenEnumID.ToString();
		}

		/// <summary>
		/// The parse is case-sensitive and also accepts numeric strings. Null, empty, unknown or
		/// out-of-range input returns Undefined instead of throwing.
		/// </summary>
		public static ScreenID ScreenIDToEnum(string screenStringID) {
			try {
				return (ScreenID) System.Enum.Parse(typeof(ScreenID), screenStringID);
			} catch (System.ArgumentNullException) {
				return ScreenID.Undefined;
			} catch (System.ArgumentException) {
				return ScreenID.Undefined;
			} catch (System.OverflowException) {
				return ScreenID.Undefined;
			}
		}
	}
}
