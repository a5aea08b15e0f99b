/*
 * xUnit tests that run the command-line entry point of EncryptFile on small files written to a new
 * temp folder for each test. Run swaps the "{dir}" placeholder for that folder. EncryptedLines
 * checks the success message and reads back the output file. The tests then decrypt the output
 * with EncryptAllFiles, or compare it with a line built the same way. Other tests check the error
 * text for bad arguments, keys, extensions and file layouts. One more test checks that a failed
 * run writes an error entry to the Application event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ObteLix.Tests
{
    /// <summary>
    /// Tests in one collection run one after another, which matters because Utils.culture and the
    /// settings are shared static state.
    /// </summary>
    [Collection("ObteLix")]
    public class CommandLineTests
    {
        private static readonly string Header = "M261213PAYROLL DECEMBER" + new string('0', 37) + "00002" + "000000150000";
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder and its
        /// own copies of the files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ObteLix.Tests-" + Guid.NewGuid().ToString("N"));

        public CommandLineTests()
        {
            // Resets the shared culture so every test starts from the same state; the expected
            // messages here are English.
            Utils.culture = null;
            Directory.CreateDirectory(dir);
            // A blank line and surrounding spaces are included on purpose; EncryptsCsvLineByLine
            // expects three lines back, trimmed.
            File.WriteAllText(Path.Combine(dir, "Data.csv"), "a,b,c\n\n  1,2,3  \nx,y,z\n");
            File.WriteAllText(Path.Combine(dir, "Pay.txt"), Header + "\nD0001 JOHN DOE 000000100000A\nD0002 JANE ROE 000000050000B\n");
            File.WriteAllText(Path.Combine(dir, "BadHeader.txt"), "X" + Header.Substring(1) + "\nD1\n");
            // The second detail line starts with X instead of D, at index 2 counting the header as
            // 0.
            File.WriteAllText(Path.Combine(dir, "BadDetail.txt"), Header + "\nD0001 JOHN DOE 000000100000A\nX0002 JANE ROE 000000050000B\n");
        }

        private string Run(params string[] args)
        {
            return new EncryptFile().EncryptAll(args.Select(a => a.Replace("{dir}", dir)).ToArray());
        }

        /// <summary>Encrypts, checks the success message and returns the lines of the encrypted file.</summary>
        private string[] EncryptedLines(string encryptedName, params string[] args)
        {
            string encrypted = Path.Combine(dir, encryptedName);
            Assert.Equal("File was successfully encrypted:" + Environment.NewLine + encrypted, Run(args));
            return File.ReadAllLines(encrypted);
        }

        [Fact]
        public void EncryptsCsvLineByLine()
        {
            // The key is given as "abc123", but decrypting only works with "ABC123", so the key is
            // used in upper case.
            string[] lines = EncryptedLines("Data_ENCR.csv", "/T:csv", "/S:{dir}/Data.csv", "/K:abc123");

            EncryptAllFiles aes = new EncryptAllFiles();
            Assert.Equal(new[] { "a,b,c", "1,2,3", "x,y,z" }, lines.Select(l => aes.Decrypt(l, "ABC123")));
        }

        [Fact]
        public void EncryptsTxtHeaderAndDetailLines()
        {
            string[] lines = EncryptedLines("Pay_ENCR.txt", "/T:TXT", "/S:{dir}/Pay.txt", "/K:5511");

            EncryptAllFiles aes = new EncryptAllFiles();
            // The expected key puts the six characters after "M" in the header, "261213", after
            // the whole key and then between its two halves "55" and "11".
            string key = "5511" + "261213" + "55" + "261213" + "11";
            // The header's first 23 characters, "M261213PAYROLL DECEMBER", stay in plain text with
            // "EPIR" before them. The rest of the header is encrypted, and "M" is added at the
            // end.
            Assert.Equal("EPIR" + Header.Substring(0, 23) + aes.Encrypt(Header.Substring(23), key) + "M", lines[0]);
            // Each detail line keeps its first character, "D", in plain text, and the rest is
            // encrypted.
            Assert.Equal(new[] { "D0001 JOHN DOE 000000100000A", "D0002 JANE ROE 000000050000B" },
                lines.Skip(1).Select(l => l.Substring(0, 1) + aes.Decrypt(l.Substring(1), key)));
        }

        [Fact]
        public void TextFileReadsTheFileItIsGiven()
        {
            TextFile txtFile = new TextFile(Path.Combine(dir, "Data.csv"));
            // The assertions show that ReadLine gives "" here, while each ReadNextLine call reads
            // the next line from the path it is given.
            Assert.Equal("", txtFile.ReadLine());
            Assert.Equal(Header, txtFile.ReadNextLine(Path.Combine(dir, "Pay.txt")));
            Assert.Equal("D0001 JOHN DOE 000000100000A", txtFile.ReadNextLine(Path.Combine(dir, "Pay.txt")));
        }

        [Fact]
        public void ValidFilePathNeedsAFileName()
        {
            Assert.True(Utils.ValidFilePath(@"C:\Data\Pay.txt"));
            Assert.False(Utils.ValidFilePath(@"C:\Data\"));
            Assert.False(Utils.ValidFilePath(""));
        }

        [Theory]
        [InlineData("Invalid number of arguments.", "/T:CSV", "/S:{dir}/Data.csv")]
        [InlineData("Invalid argument '/X:1'.", "/T:CSV", "/S:{dir}/Data.csv", "/X:1")]
        [InlineData("Invalid File Type parameter 'XYZ'.", "/T:XYZ", "/S:{dir}/Data.csv", "/K:A1")]
        [InlineData("Requested file '{dir}/None.csv' is not found.", "/T:CSV", "/S:{dir}/None.csv", "/K:A1")]
        [InlineData("Invalid Encryption Key Format. The format should be 4 unique", "/T:CSV", "/S:{dir}/Data.csv", "/K:A-1")]
        [InlineData("Invalid Encryption Key Format. The format should be 4 digits", "/T:TXT", "/S:{dir}/Pay.txt", "/K:55A1")]
        [InlineData("Invalid TXT File Extension.", "/T:TXT", "/S:{dir}/Data.csv", "/K:5511")]
        [InlineData("Invalid CSV File Extension.", "/T:CSV", "/S:{dir}/Pay.txt", "/K:5511")]
        [InlineData("File Format Error.: The header line", "/T:TXT", "/S:{dir}/BadHeader.txt", "/K:5511")]
        [InlineData("The detail line at line index '2'", "/T:TXT", "/S:{dir}/BadDetail.txt", "/K:5511")]
        public void ReportsWrongArgumentsAndFiles(string expected, params string[] args)
        {
            // The expected text only has to appear somewhere in the returned message.
            Assert.Contains(expected.Replace("{dir}", dir), Run(args));
        }

        [Fact]
        public void LogsFailedEncryptionToApplicationLog()
        {
            // On Mono, this variable sends event log entries to a local folder, here inside the
            // test's temp folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(dir, "log"));
            try
            {
                Run("/T:TXT", "/S:{dir}/BadHeader.txt", "/K:5511");

                EventLog log = new EventLog("Application");
                Assert.Contains(log.Entries.Cast<EventLogEntry>(), e => e.Source == "ObteLix" && e.EntryType == EventLogEntryType.Error
                    && e.Message.StartsWith("File Format Error.: The header line"));
            }
            finally
            {
                // Cleared in finally so later tests don't write to this folder, even if an
                // assertion fails.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }
    }
}
