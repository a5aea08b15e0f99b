/*
 * Chooses the mode from the argument count. No arguments opens the Windows Forms EncryptionForm,
 * one or two print usage, and three or more run EncryptFile.EncryptAll on the console and print
 * its message. Any exception reaching Main is printed before waiting for a key.
 */
using System;
using System.Windows.Forms;

namespace ObteLix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if (args == null)
                {
                    Help();
                }
                else if (args.Length == 0)
                {
                    // Visual styles are enabled before the form is created and run.
                    Application.EnableVisualStyles();
                    Application.Run(new EncryptionForm());
                }
                else if (args.Length < 3)
                {
                    Console.WriteLine("Wrong number of arguments.");
                    // Help itself waits for a key, so the prompt printed after it does not block.
                    Help();
                    Console.Write("Press any key to continue...");
                }
                else
                {
                    EncryptFile fileEncr = new EncryptFile();

					// Validation and encryption failures come back as the returned message, so
					// this path prints success and failure the same way.
					string message = fileEncr.EncryptAll(args);

                    Console.WriteLine(System.Environment.NewLine);
                    Console.WriteLine(message);
                    Console.WriteLine(System.Environment.NewLine);
                    Console.Write("Press any key to continue...");
                    Console.ReadKey();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.Write("Press any key to continue...");
                Console.ReadKey();
            }   
        }

        /// <summary>
        /// Prints the switch syntax and blocks until a key is pressed.
        /// </summary>
        private static void Help()
        {
            Console.WriteLine("QUALARO BANK File Encryption");
            Console.WriteLine(System.Environment.NewLine);
            Console.WriteLine("ObteLix /T:fileType /S:source /K:encrKey");
            Console.WriteLine(System.Environment.NewLine);
            Console.WriteLine("/T:fileType   Specifies the type of the file to be encrypted. The file type");
            Console.WriteLine("           value should be 'TXT' or 'CSV'.");
            Console.WriteLine(System.Environment.NewLine);
            Console.WriteLine("/S:source     Specifies the full path of the file to be encrypted.");
            Console.WriteLine(System.Environment.NewLine);
            Console.WriteLine("/K:encrKey    Specifies the key for the encryption of the file. The encryption");
            Console.WriteLine("           key value should be a 4 digits key concerns the 'TXT' file type and");
            Console.Write("           an alphanumeric encryption key concerns the 'CSV' file type.");
            Console.WriteLine(System.Environment.NewLine);
            Console.WriteLine("Press any key to continue...");
            Console.ReadKey();
        }
    }
}
