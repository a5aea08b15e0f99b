/*
 * Holds shared state and helpers: the current interface culture, checks for file paths and
 * encryption keys, captioned message boxes and localized string lookups. Both lookups read the
 * culture property on every call, so a new value switches the resource set for all later lookups.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace ObteLix
{
	public class Utils
	{
      public   static CultureInfo _culture;
      public   static  CultureInfo culture
        {
            get {
                    // The property falls back to DefaultCulture on first read. Because _culture is
                    // public, setting it to null directly also makes the next read return the
                    // default.
                    if (_culture == null)
                    {
                        _culture = DefaultCulture;
                    }
                return _culture;
                }
            set { _culture = value; }
        }
        public   static CultureInfo DefaultCulture = CultureInfo.GetCultureInfo("en-US");

		public static bool ValidFilePath(string path)
		{
			// The path matches when it ends with at least one character that is neither a
			// backslash nor Path.PathSeparator. So "C:\dir\file.txt" passes and "C:\dir\" fails.
			string regexPattern = @"[^\\" + System.IO.Path.PathSeparator + @"]+$";
			var r = new Regex(regexPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase); // Compile for speed!

			return r.IsMatch(path);
		}

		public static bool ValidateEncryptionKey(string encrKey,Regex regex)
		{
			// Both key patterns below use * and so accept an empty string; only this check rejects
			// an empty key.
			if (!string.IsNullOrEmpty(encrKey) && regex.IsMatch(encrKey))
				return true;
			else
				return false;
		}

        public static DialogResult MessageBoxShow(string msgText, string msgCaption,MessageBoxButtons msgButton,MessageBoxIcon msgIcon)
        {
            // Every dialog caption is prefixed with appName, e.g. "AlteRix Files Encryption -
            // Error".
            msgCaption = appName + " - " + msgCaption;
            return MessageBox.Show(msgText, msgCaption, msgButton, msgIcon);
        }
        public static string GetResourceValue(string resName)
        {
            // The resource base name carries the culture name, so each culture needs its own set,
            // e.g. "ObteLix.MyRes-en-US" for the default.
            ResourceManager rm = new ResourceManager("ObteLix.MyRes-" + Utils.culture.ToString(), typeof(EncryptionForm).Assembly);
            // This fallback is returned when the resource is missing, empty or fails to load, for
            // example "Title-[en-US]" for resName "Title".
            string str = resName + "-[" + Utils.culture.ToString() + "]";
            try
            {
                string res = rm.GetString(resName);
                if (res != null && res.Length > 0)
                {
                    str = res;
                }
            }
            catch (Exception)
            {
                //cannot find the resource
            }

            rm = null;
            return str;
        }
        public static string GetResourceValue(string resName, string[] msgParams)
        {
            ResourceManager rm = new ResourceManager("ObteLix.MyRes-" + Utils.culture.ToString(), typeof(EncryptionForm).Assembly);
            string str = resName + "-" + string.Join(", ", msgParams) + "[" + Utils.culture.ToString() + "]";
            try
            {
                string res = rm.GetString(resName);
                // A missing resource gives null, which makes string.Format throw
                // ArgumentNullException, and the catch keeps the fallback, for example "Msg-a,
                // b[en-US]". A placeholder index beyond msgParams throws FormatException with the
                // same result.
                res = string.Format(res, msgParams);
                if (res != null && res.Length > 0)
                {
                    str = res;
                }
            }
            catch (Exception)
            {
                //cannot find the resource
            }
            rm = null;
            return str;
        }

        public static Encoding FileEncoding = System.Text.Encoding.UTF8;
        public static string appName = "AlteRix Files Encryption";
        public static string EPIRencryption = "EPIR";
        /// <summary>
        /// Plain-text keys may contain digits only, while CSV keys on the next line may contain
        /// ASCII letters and digits.
        /// </summary>
        public static Regex TxtEncRegex = new Regex(@"^[0-9]*$");
        public static Regex CsvEncRegex = new Regex(@"^[A-Za-z0-9]*$");
	}
}
