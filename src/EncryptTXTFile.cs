/*
 * Builds the encrypted form of a TXT file. The output is hPrefix, then the first 23 header
 * characters in clear, then the rest of the header encrypted, then the letter M. Each detail line
 * follows on its own line, with its first character in clear and the rest encrypted. Every
 * encrypted part uses one key built from the company key and the header's date field.
 */
using System;
using System.Linq;
using System.Text;

namespace ObteLix
{
    public class EncryptTXTFile
    {
        private string hPrefix = Utils.EPIRencryption;
        /// <summary>
        /// Header layout: type at 0 (1 character), date at 1 to 6, description at 7 to 22. Each
        /// start position is the sum of the lengths before it, giving 23 clear characters.
        /// </summary>
        private static int hTypeLength = 1;
        private int hTypeStartPos = 0;
        private static int hDateLength = 6;
        private string hSuffix = "M";
        private int hDateStartPos = hTypeLength;
        private static int hDescLength = 16;
        private int hDescStartPos = hTypeLength + hDateLength;

        public EncryptTXTFile()
        {
        }

        public string Encrypt(string header, string details, string companyKey)
        {
            string encrypted = hPrefix;

            string headerType = header.Substring(hTypeStartPos, hTypeLength);
            string headerDate = header.Substring(hDateStartPos, hDateLength);
            string headerDesc = header.Substring(hDescStartPos, hDescLength);

            int headerPartTwoLength = header.Length - (hTypeLength + hDateLength + hDescLength);

            // 23 equals the three clear field lengths, so this takes everything after them.
            string headerPartTwo = header.Substring(23, headerPartTwoLength);

            string encrKey = computeKey(companyKey, headerDate);

            encrypted += (headerType + headerDate + headerDesc);

            encrypted += callEncryptAll(headerPartTwo, encrKey);

            encrypted += hSuffix;

            encrypted += EncryptDetail(details, encrKey);        

            return encrypted;
        }

        private string callEncryptAll(string strToEncrypt, string strKey)
        {
            EncryptAllFiles encrAll = new EncryptAllFiles();
            return encrAll.Encrypt(strToEncrypt, strKey);
        }

        private string EncryptDetail(string details, string strKey)
        {
            StringBuilder encryptdetail = new StringBuilder();

            // Splitting on CR and LF separately, with empty entries removed, drops the leading
            // newline added by the caller.
            string[] lines = details.Split(Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            string line = null;
    
            for (int i = 0; i <= lines.Length - 1; i++)	
            {		
                line = lines[i];
                encryptdetail.Append(Environment.NewLine);
                encryptdetail.Append(line.Substring(0,1));
                encryptdetail.Append(callEncryptAll(line.Substring(1), strKey));
            }       
            return encryptdetail.ToString();
        }

        private string computeKey(string companyKey, string payDate)
        {
            // A company key 1234 and date ABCDEF give 1234ABCDEF12ABCDEF34. A company key shorter
            // than 4 characters makes Substring throw.
            return companyKey + payDate + companyKey.Substring(0, 2) + payDate + companyKey.Substring(2, 2);
        }
    }
}
