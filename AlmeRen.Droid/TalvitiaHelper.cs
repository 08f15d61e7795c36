/*
 * Strips accents from strings and picks the content language from the UI culture.
 */
using System;
using System.Text;
using System.Globalization;

namespace AlmeRen.Droid
{
    public class TalvitiaHelper: Core.ITalvitiaHelper
    {
		
        /// <summary>
        /// Decomposes to FormD, drops non-spacing marks, then recomposes to FormC, so "é" becomes
        /// "e".
        /// </summary>
        public string NormilizeString(string s)
        {
            String normalized = s.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();
            foreach (char c in normalized)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(c);
            }
            return sb.ToString().Normalize();
        }

		public string GetLocale(){
			// Any culture not starting with "fr", such as "en-US", yields "de".
			string locale = System.Globalization.CultureInfo.CurrentUICulture.ToString().Substring(0,2);
			if(locale == "fr")
				return locale;
			else
				return "de";
		}

        }
}
