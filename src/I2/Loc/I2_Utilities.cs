/*
 * Data carried by a translation request, plus plural categories for translation tags.
 */
using UnityEngine;

namespace I2.Loc
{
	public struct TranslationRequest
	{
		public string Term;
		public string Text;
		public string LanguageCode;
		public string[] TargetLanguagesCode;

		public string[] Results;
	}

	public enum eTransTag_Plural
	{
		Any,
		Zero,
		One,
		Many
	}
}
