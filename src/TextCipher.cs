/*
 * Turns a string into Base64 ciphertext and back with TripleDES in ECB mode with PKCS7 padding,
 * keyed by the MD5 hash of the UTF-8 passphrase. Encrypt and Decrypt must be given the same
 * passphrase, since each builds the key the same way, and both clear their providers in finally
 * blocks. Failures are logged rather than thrown, and most of them yield an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Text;
using System.Xml.XPath;

public sealed class TextCipher
{
	//Encrypts the string
	public static string Encrypt(string text, string passphrase)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		text = text.Replace(StringResources.DecodeString(-557463035), StringResources.DecodeString(-557463011)); //Replaced temporarily, restored after decryption
		byte[] data;
		try
		{
			data = encoding.GetBytes(text);
		}
		catch (FormatException ex)
		{
			Logger.Log(StringResources.DecodeString(-557463017), StringResources.DecodeString(-557462978), true); //Debug message. Information for the programmer.
			Logger.LogException(StringResources.DecodeString(-557463017), ex, false); //Internally logged error
			return text;
		}
		byte[] result = new byte[0];
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		// MD5 yields 16 bytes, which TripleDES takes as its key, so the same passphrase always
		// gives the same key and Decrypt can rebuild it identically.
		byte[] key = md5.ComputeHash(encoding.GetBytes(passphrase));
		TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
		tripleDes.Key = key;
		tripleDes.Mode = CipherMode.ECB;
		tripleDes.Padding = PaddingMode.PKCS7;
		try
		{
			ICryptoTransform transform = tripleDes.CreateEncryptor();
			result = transform.TransformFinalBlock(data, 0, data.Length);
			transform.Dispose();
		}
		catch (CryptographicException ex)
		{
			Logger.LogException(StringResources.DecodeString(-557462865), ex, true);
		}
		catch (Exception ex)
		{
			Logger.LogException(StringResources.DecodeString(-557462846), ex, true);
		}
		finally
		{
			tripleDes.Clear();
			md5.Clear();
		}
		// If encryption failed, result is still the empty array and this returns an empty string.
		return Convert.ToBase64String(result);
	}
	//Decrypts the string
	public static string Decrypt(string text, string passphrase)
	{
		byte[] result = new byte[0];
		UTF8Encoding encoding = new UTF8Encoding();
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] key = md5.ComputeHash(encoding.GetBytes(passphrase));
		TripleDESCryptoServiceProvider tripleDes = new TripleDESCryptoServiceProvider();
		byte[] data = new byte[0];
		try
		{
			data = Convert.FromBase64String(text);
		}
		catch (FormatException ex)
		{
			Logger.LogException(StringResources.DecodeString(-557463017), ex, true);
			// Input that is not valid Base64 gives an empty string before any decryption is tried.
			return string.Empty;
		}
		tripleDes.Key = key;
		tripleDes.Mode = CipherMode.ECB;
		tripleDes.Padding = PaddingMode.PKCS7;
		try
		{
			ICryptoTransform transform = tripleDes.CreateDecryptor();
			result = transform.TransformFinalBlock(data, 0, data.Length);
			transform.Dispose();
		}
		catch (CryptographicException cryptoException)
		{
			// Only a failure whose innermost message contains the given text is shown to the user
			// in a message box; other cryptographic failures are just logged.
			if (cryptoException.GetBaseException().Message.Contains(StringResources.DecodeString(-557462813)))
			{
				System.Windows.Forms.MessageBox.Show(StringResources.DecodeString(-557462800), StringResources.DecodeString(-557463216), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
			else
			{
				Logger.LogException(StringResources.DecodeString(-557462865), cryptoException, true);
			}
		}
		catch (Exception ex)
		{
			Logger.LogException(StringResources.DecodeString(-557462846), ex, true);
		}
		finally
		{
			tripleDes.Clear();
			md5.Clear();
		}
		// After any decryption failure result is empty, so this yields an empty string; otherwise
		// the reverse replacement restores what Encrypt swapped out.
		string plainText = encoding.GetString(result);
		plainText = plainText.Replace(StringResources.DecodeString(-557463011), StringResources.DecodeString(-557463035)); //Back to whatever it was before encryption
		return plainText;
	}
}
