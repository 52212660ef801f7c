/*
 * Static settings for localization: the type whose assembly supplies the texts and the culture to
 * read them in. Get fetches a string from that assembly's "Resources" and formats it.
 */
using System;
using System.Windows.Markup;
using System.Globalization;
namespace LCARS_Terminal
{
	public static class Localizer
	{
		private static Type _targetType;
		private static CultureInfo _culture;

		public static Type Context
		{
			get { return _targetType; }
			set { _targetType = value; }
		}
		public static CultureInfo Culture
		{
			get { return _culture; }
			set { _culture = value; }
		}
		public static String Get(String key, params Object[] parameter) {
			return Get(Culture, key, parameter);
		}
		public static String Get(CultureInfo culture, string key, params Object[] parameter) {
			string value = LocalizeExtension.GetResourceValue(LocalizeExtension.RESOURCE_EXTENSION.Substring(1), key, Context, culture) as string;
			// A missing key yields an empty string, and formatting runs only when arguments are
			// passed, so braces in texts used without arguments are kept as written.
			if (value == null) {
				value = String.Empty;
			} else if (parameter.Length > 0) {
				value = String.Format(value, parameter);
			}
			return value;
		}
	}
}
