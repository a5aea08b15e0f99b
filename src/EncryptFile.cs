/*
 * Encrypts one CSV or TXT file into a sibling file, driven either by command-line switches or by
 * direct parameters. Both EncryptAll overloads fill the shared FileType, FilePath and
 * EncryptionKey properties and then call ExecuteEncryption. That method picks the CSV or TXT
 * routine by FileType and hands its text to SaveEncryptedFile, which writes it to
 * EncryptedFilePath. Failures travel as message strings: the switch overload returns them, while
 * the three-parameter overload throws them as ArgumentException.
 */
using System;
using System.IO;
using System.Text;

namespace ObteLix
{
    public class EncryptFile
    {
        public EncFileType FileType { get; set; }
        public string FilePath { get; set; }
        public string EncryptedFilePath
        {
            // Inserts _ENCR before the last dot anywhere in the path, so C:\in\pay.csv becomes
            // C:\in\pay_ENCR.csv. With no dot, LastIndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException.
            get { return FilePath.Substring(0, FilePath.LastIndexOf('.')) + "_ENCR" + FilePath.Substring(FilePath.LastIndexOf('.')); }
        }
        public string EncryptionKey { get; set; }
        
        public EncryptFile()
        {

        }

        /// <summary>
        /// Perform Encryption
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public string EncryptAll(string[] args)
        {
            string errorMsg = string.Empty;

            //== 1) Validate arguments
            if (!ValidateParameters(args, out errorMsg))
            {
				return errorMsg;
            }

			string result = ExecuteEncryption();

			// An empty result means success. The success text comes from a resource key built from
			// the type name (CSV gives CSVEncryptionSucceed), formatted with a newline and the
			// output path.
			return (string.IsNullOrEmpty(result)) ? Utils.GetResourceValue(this.FileType.ToString() + "EncryptionSucceed", new string[] { System.Environment.NewLine, this.EncryptedFilePath }) : result;
        }

		/// <summary>
		/// Perform Encryption
		/// </summary>
		/// <param name="fType"></param>
		/// <param name="fPath"></param>
		/// <param name="encrKey"></param>
		/// <returns></returns>
        public string EncryptAll(string fType, string fPath, string encrKey)
        {
            // Uppercasing lets csv or Csv parse to the CSV member. An unknown name makes
            // Enum.Parse throw ArgumentException, and a numeric string such as 9 parses to an
            // undefined value that ExecuteEncryption reports as an invalid file type. No switch
            // validation or file check runs on this path.
            this.FileType = (EncFileType)Enum.Parse(typeof(EncFileType), fType.ToUpper());
            this.FilePath = fPath;
            this.EncryptionKey = encrKey;

			string result = ExecuteEncryption();

			if (string.IsNullOrEmpty(result))
			{
				return this.EncryptedFilePath;
			}

			throw new ArgumentException(result);
        }


        /// <summary>
        /// Returns an empty string on success or a message on failure. Exceptions from reading,
        /// encrypting and saving are caught here and formatted through the same resource key, so
        /// the caller gets a message instead.
        /// </summary>
        private string ExecuteEncryption()
        {
			string result = string.Empty;

            try
            {
                //== Proceed File Encryption
                switch (FileType)
                {
                    case EncFileType.CSV:
                        SaveEncryptedFile(EncryptCSVFileData());
                        break;
                    case EncFileType.TXT:
                        SaveEncryptedFile(EncryptTXTFileData());
                        break;
                    // Reached for any FileType value that is neither CSV nor TXT; this message is
                    // a literal rather than a resource.
                    default:
                        result = "Invalid File Type parameter";
                        break;
                }
            }
            catch (ArgumentException aEx)
            {
                result = Utils.GetResourceValue("MsgErrorFileEncryption", new string[] { aEx.Message }) ;
            }
            catch (Exception ex)
            {
				result = Utils.GetResourceValue("MsgErrorFileEncryption", new string[] { ex.Message });
            }

			return result;
        }

        /// <summary>
        /// Encrypts each non-blank line on its own, so the output holds one Base64 line per input
        /// line that has text after trimming. Blank lines are dropped, and surrounding spaces are
        /// removed before encryption.
        /// </summary>
        private string EncryptCSVFileData()
        {
            try
            {
                EncryptAllFiles encAll = new EncryptAllFiles();

                StringBuilder allContent = new StringBuilder();

                if (File.Exists(FilePath))
                {
                    using (StreamReader sread = new StreamReader(@FilePath, Utils.FileEncoding))
                    {
                        int linesCount = 0;
                        string line = String.Empty;
                        while ((line = sread.ReadLine()) != null)
                        {
                            //== Ignore empty Lines
                            line = line.Trim();
                            if (line.Length > 0)
                            {
                                allContent.AppendLine(encAll.Encrypt(line, this.EncryptionKey));
                                linesCount += 1;
                            }
                        }

                        if (linesCount > 0)
                        {
                            // AppendLine leaves a newline after the last line. Cutting it off
                            // means lines A and B give A, newline, B, with no trailing newline in
                            // the saved file.
                            return allContent.ToString(0, allContent.Length - System.Environment.NewLine.Length);
                        }

                        return allContent.ToString();
                    }
                }
                else
                {
                    throw new ArgumentException(Utils.GetResourceValue("MsgErrorFileNotFound", new string[] { this.FilePath }));
                }
            }
            catch (ArgumentException aEx)
            {
                Logger.LogError(aEx);
                throw aEx;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads a header line and the detail lines it announces, checks their prefixes, and hands
        /// them to EncryptTXTFile. TextFile skips empty lines, so header and detail positions count
        /// only non-empty lines.
        /// </summary>
        private string EncryptTXTFileData()
        {
            try
            {
                TextFile txtFile = null;

                try
                {
                    txtFile = new TextFile(this.FilePath);
                }
                catch (Exception)
                {
                    // Any failure to load the file, not only a missing one, is reported with the
                    // file-not-found message.
                    throw new ArgumentException(Utils.GetResourceValue("MsgErrorFileNotFound", new string[] { this.FilePath }));
                }

                //== Process HEADER line
                string headerLine = txtFile.ReadLine(this.FilePath, 0);
                string invalidHeaderMessage = string.Empty;
                if (!this.ValidateTXTHeaderLinePrefix(headerLine, out invalidHeaderMessage))
                {
                    throw new ArgumentException(invalidHeaderMessage);
                }

                int headerDetailRecCount = 0;
                try
                {
                    // Characters 60 to 64 of the header hold the detail record count, so 00003
                    // gives 3. A header shorter than 65 characters, or non-numeric text there,
                    // gives the invalid-header message.
                    headerDetailRecCount = int.Parse(headerLine.Substring(60,5));
                }
                catch (Exception)
                {
                    throw new ArgumentException(Utils.GetResourceValue("MsgErrorInvalidHeaderFormat"));
                }
                
                //== Process Detail lines
                StringBuilder dtlLines = new StringBuilder("");

                string dtlLine = txtFile.ReadNextLine(this.FilePath);
                int currDtlLineIndex = 0;

                // Reading stops after the announced count or at the end of the file, where
                // ReadNextLine returns an empty string. Lines after the count are ignored, and
                // fewer lines than the count is not an error.
                while (dtlLine.Length > 0 && currDtlLineIndex + 1 <= headerDetailRecCount)
                {
                    currDtlLineIndex += 1;
                    //== Validate 1st char of detail Line i.e detail
					string invalidDtlFormatMessage = string.Empty;
					if (!this.ValidateTXTDetailLinePrefix(dtlLine, currDtlLineIndex, out invalidDtlFormatMessage))
					{
						throw new ArgumentException(invalidDtlFormatMessage);
					}

                    // Each detail line is preceded by a newline, so the joined text begins with
                    // one; EncryptTXTFile splits with empty entries removed and so ignores it.
                    dtlLines.Append(System.Environment.NewLine + dtlLine);

                    dtlLine = txtFile.ReadNextLine(this.FilePath);                    
                }

                EncryptTXTFile txtEncrFile = new EncryptTXTFile();

                string encrTXTFileData = txtEncrFile.Encrypt(headerLine, dtlLines.ToString(), this.EncryptionKey);

                return encrTXTFileData;
            }
            catch (ArgumentException aEx)
            {
                Logger.LogError(aEx);
                throw aEx;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// A header must be non-empty and start with M or P; null, empty or any other first
        /// character gives the invalid-header message.
        /// </summary>
        private bool ValidateTXTHeaderLinePrefix(string header, out string errorResult)
        {
            bool ret = true;
            errorResult = string.Empty;
            
            try
            {
                if (string.IsNullOrEmpty(header) || (header.Substring(0, 1) != "M" && header.Substring(0, 1) != "P"))
                {
                    ret = false;
                    errorResult = Utils.GetResourceValue("MsgErrorInvalidHeaderFormat");                    
                }
            }
            catch (Exception) { ret = false; errorResult = Utils.GetResourceValue("MsgErrorInvalidHeaderFormat"); }

            return ret;
        }

        /// <summary>
        /// A detail line must start with D; the message carries its one-based index.
        /// </summary>
        private bool ValidateTXTDetailLinePrefix(string detLine, int detLineIndex, out string errorResult)
        {
            bool ret = true;
            errorResult = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(detLine) || (detLine.Substring(0, 1) != "D"))
                {
                    ret = false;
                    errorResult = Utils.GetResourceValue("MsgErrorInvalidDetailLineFormat", new string[] { detLineIndex.ToString() });
                }
            }
            catch (Exception) { ret = false; errorResult = Utils.GetResourceValue("MsgErrorInvalidDetailLineFormat", new string[] { detLineIndex.ToString() }); }

            return ret;
        }

        private void SaveEncryptedFile(string encrContent)
        {
            // File.WriteAllText creates the file or replaces an existing one at the derived path.
            File.WriteAllText(@EncryptedFilePath, encrContent, Utils.FileEncoding);
        }

        /// <summary>
        /// Parses /T:, /S: and /K: switches in any order, with later repeats overwriting earlier
        /// ones. It then checks type, path and existence, stopping at the first failure, and after
        /// that checks the key and extension for the chosen type.
        /// </summary>
        private bool ValidateParameters(string[] args, out string errorResult)
        {
            bool ret = true;
            errorResult = string.Empty;

            if (args != null && args.Length >= 3)
            {
                string fType  = string.Empty;
                string fPath  = string.Empty;
                string encrKey = string.Empty;

                for(int i = 0; i < args.Length; i++)
                {
                    // Whitespace-only arguments are skipped. Each argument is trimmed and
                    // uppercased for matching, so /t:csv works, but the type and key values are
                    // uppercased too: a CSV key abc1 is used as ABC1.
                    if (!string.IsNullOrEmpty(args[i].Trim().ToUpper()))
                    {
                        string param = args[i].Trim().ToUpper();
                        if (param.StartsWith("/T:"))
                        {
                            fType = param.Substring(3, param.Length - 3);
                            // FileType is only set for a defined name; fType keeps the raw text so
                            // the check below can report it.
                            if (Enum.IsDefined(typeof(EncFileType), fType)) this.FileType = (EncFileType)Enum.Parse(typeof(EncFileType), fType);
                        }
                        else if (param.StartsWith("/S:"))
                        {                            
                            fPath = args[i].Trim().Substring(3);
                            this.FilePath = fPath;
                        }
                        else if (param.StartsWith("/K:") && param.Length > 3)
                        {
                            encrKey = param.Substring(3, param.Length - 3);
                            this.EncryptionKey = encrKey;
                        }
                        else
                        {
                            // Any argument matching no switch, including a bare /K:, ends
                            // validation at once with this message.
                            errorResult = Utils.GetResourceValue("MsgErrorInvalidArgumentFormat", new string[] { param });
                            return false;
                        }
                        
                    }
                }

                // fType is already uppercase, so only the exact names CSV and TXT pass; an empty
                // value means no /T: switch was given.
                if (string.IsNullOrEmpty(fType) || (fType != EncFileType.CSV.ToString() && fType != EncFileType.TXT.ToString()))
                {
                    ret = false;
                    errorResult = Utils.GetResourceValue("MsgErrorInvalidFileTypeArg", new string[] { fType });
                }
                else if (string.IsNullOrEmpty(fPath))
                {
                    ret = false;
                    errorResult = Utils.GetResourceValue("MsgErrorInvalidSourceArg");
                }
                else if (!System.IO.File.Exists(fPath))
                {
                    ret = false;
                    errorResult = Utils.GetResourceValue("MsgErrorFileNotFound", new string[] { fPath });
                }
                else if (fType == EncFileType.TXT.ToString())
                {
                    // The key must match the TXT pattern from Utils. The extension is still
                    // checked afterwards, and if it also fails, its message replaces the key
                    // message.
                    ret = Utils.ValidateEncryptionKey(encrKey, Utils.TxtEncRegex);

                    if (!ret)
                    {
                        errorResult = Utils.GetResourceValue("MsgErrorInvalidEncrkeyTXTArg");
                    }

                    try
                    {
                        // The extension is the text after the last dot in the whole path, compared
                        // case-insensitively, so C:\data\pay.txt passes; a path whose only dot is
                        // its first character counts as having none.
                        if (fPath.IndexOf('.') > 0)
                        {
                            string extO = fPath.Substring(fPath.LastIndexOf('.') + 1, fPath.Length - 1 - fPath.LastIndexOf('.'));
                            if (extO.ToUpper() != EncFileType.TXT.ToString())
                            {
                                ret = false;
                                errorResult = Utils.GetResourceValue("MsgErrorInvalidTXTFileExt");
                            }
                        }
                        else
                        {
                            ret = false;
                            errorResult = Utils.GetResourceValue("MsgErrorInvalidTXTFileExt");
                        }
                    }
                    catch { }
                }
                else if (fType == EncFileType.CSV.ToString())
                {
                    ret = Utils.ValidateEncryptionKey(encrKey, Utils.CsvEncRegex);

                    if (!ret)
                    {
                        errorResult = Utils.GetResourceValue("MsgErrorInvalidEncrkeyCSVArg");
                    }

                    try
                    {
                        if (fPath.IndexOf('.') > 0)
                        {
                            string extO = fPath.Substring(fPath.LastIndexOf('.') + 1, fPath.Length - 1 - fPath.LastIndexOf('.'));
                            if (extO.ToUpper() != EncFileType.CSV.ToString())
                            {
                                ret = false;
                                errorResult = Utils.GetResourceValue("MsgErrorInvalidCSVFileExt");
                            }
                        }
                        else
                        {
                            ret = false;
                            errorResult = Utils.GetResourceValue("MsgErrorInvalidCSVFileExt");
                        }
                    }
                    catch { }
                }
            }
            else
            {
                ret = false;
                // A null array and one with fewer than three entries get different messages.
                errorResult = (args == null) ? Utils.GetResourceValue("MsgErrorInvalidArguments") : Utils.GetResourceValue("MsgErrorInvalidNumberOfArguments");
            }

            return ret;
        }
    }
}
