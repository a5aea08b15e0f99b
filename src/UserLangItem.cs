/*
 * Wraps a CultureInfo as an entry in a language choice. The constructor stores its culture name,
 * full native name and a short native name, and a localized display name is looked up on each
 * read.
 */
using System;
using System.Globalization;
using System.Resources;

namespace ObteLix
{
    public class UserLangItem
    {
        private CultureInfo myCulture;
        private string myValue;
        private string myShortName;
        private string myLongName;
        public UserLangItem(CultureInfo cult)
        {
            myCulture = cult;
            // The short name cuts the native name before its first parenthesis and the character
            // just before it. For "English (United States)" the parenthesis is at index 8, so
            // Substring(0, 7) gives "English"; with no parenthesis, or one at index 0, the full
            // name is used.
            int i = myCulture.NativeName.IndexOf("(");
            myValue = myCulture.Name;
            myLongName = myCulture.NativeName;
            if (i > 0)
                myShortName = cult.NativeName.Substring(0, i - 1);
            else
                myShortName = myLongName;

        }
        public CultureInfo Culture
        {
            get
            {
                return myCulture;
            }
        }
        public string Value
        {
            get
            {
                return myValue;
            }
        }
        public string ShortName
        {
            get
            {
                return myShortName;
            }
        }
        public string CustomName
        {
            get
            {
                // The lookup uses the current Utils.culture, not this item's culture, with a key
                // such as "Langen". It therefore follows the interface language.
                return Utils.GetResourceValue("Lang" + myCulture.TwoLetterISOLanguageName);
            }
        }

        public string LongName
        {
            get
            {
                return myLongName;
            }
        }
    }
}
