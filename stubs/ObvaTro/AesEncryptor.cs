// Replacement for the encryption asset that src/ObvaTro/ScriptSample.cs uses (not the asset itself):
// real AES through System.Security.Cryptography with a key of its own, made for the run; text out as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace ObvaTro
{
	public static class AesEncryptor
	{
		static readonly byte[] key = RandomNumberGenerator.GetBytes (32);

		// A fresh IV leads the cipher text.
		public static string Encrypt (string text)
		{
			using (Aes aes = Aes.Create ()) {
				aes.Key = key;
				byte[] cipher = aes.EncryptCbc (Encoding.UTF8.GetBytes (text), aes.IV);
				byte[] all = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo (all, 0);
				cipher.CopyTo (all, aes.IV.Length);
				return Convert.ToBase64String (all);
			}
		}

		public static string DecryptString (string encrypted)
		{
			byte[] all = Convert.FromBase64String (encrypted);
			using (Aes aes = Aes.Create ()) {
				aes.Key = key;
				return Encoding.UTF8.GetString (aes.DecryptCbc (all.AsSpan (16).ToArray (), all.AsSpan (0, 16).ToArray ()));
			}
		}
	}
}
