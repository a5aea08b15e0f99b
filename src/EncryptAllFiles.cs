/*
 * Encrypts and decrypts strings with AES under a key and IV derived from a password, turning
 * ciphertext into Base64 text and back. Encrypt and Decrypt must derive the key and IV the same
 * way, so any change to one must be mirrored in the other.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace ObteLix
{
    public class EncryptAllFiles
    {
        public EncryptAllFiles()
        {

        }

        public string Encrypt(string inputText, string password)
        {            
            byte[] salt = Encoding.UTF8.GetBytes(password);

            // Get the bytes of the string
            byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(inputText);

            PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, salt);

            using (MemoryStream ms = new MemoryStream())
            {
                using (AesManaged AES = new AesManaged())
                {
                    // The key is requested before the IV from the same derivation object, so the
                    // IV is the bytes that follow the key: with AesManaged defaults, 32 key bytes
                    // and then 16 IV bytes. Decrypt repeats this order. Key and IV depend only on
                    // the password, so the same input and password give the same output.
                    AES.Key = passwordBytes.GetBytes(AES.KeySize / 8);
                    AES.IV = passwordBytes.GetBytes(AES.BlockSize / 8);

                    using (CryptoStream cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Closing the stream writes the final padded block into the memory stream;
                        // reading ms before this would drop it.
                        cs.Close();
                        return System.Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
        }

        public string Decrypt(string inputText, string password)
        {            
            byte[] salt = Encoding.UTF8.GetBytes(password);

            byte[] bytesToBeDecrypted = System.Convert.FromBase64String(inputText);

            PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(password, salt);

            using (MemoryStream ms = new MemoryStream())
            {
                using (AesManaged AES = new AesManaged())
                {
                    AES.Key = passwordBytes.GetBytes(AES.KeySize / 8);
                    AES.IV = passwordBytes.GetBytes(AES.BlockSize / 8);

                    using (CryptoStream cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        cs.Close();

                        return Encoding.UTF8.GetString(ms.ToArray());
                    }
                }
            }
        }
    }
}
