// Stand-in for A-Trust's a.sign RK signature-card COM library (ATrustRegistrierkasseComLib; the card is a
// device and cannot be had here). Its AES-ICM helper is done here with .NET's Aes, the way RKSV encrypts the
// turnover counter: AES-256 in counter (ICM) mode, IV = first 16 bytes of SHA-256(UTF-8 of kassenId + belegNr),
// the counter (a whole number, in cents) as 8 bytes big-endian two's complement, XORed with AES-ECB(IV);
// the result is Base64. Return codes: 0 = ok, 1 = error (the output is then the empty string).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace ATrustRegistrierkasseComLib
{
	public interface AesIcm
	{
		/// <summary>Gives a new random AES-256 key, Base64.</summary>
		int GenerateKey(ref string key);
		int Encrypt(string key, string umsatz, string kassenId, string belegNr, out string encoded);
		int Decrypt(string key, string encoded, string kassenId, string belegNr, out string decoded);
	}

	public class AesIcmClass : AesIcm
	{
		private const int Ok = 0;
		private const int Error = 1;
		private const int CounterLength = 8;

		public int GenerateKey(ref string key)
		{
			key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
			return Ok;
		}

		public int Encrypt(string key, string umsatz, string kassenId, string belegNr, out string encoded)
		{
			encoded = string.Empty;
			long value;
			if (umsatz == null || !long.TryParse(umsatz.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
				return Error;
			byte[] plain = new byte[CounterLength];
			for (int i = CounterLength - 1; i >= 0; i--)
			{
				plain[i] = (byte)value;
				value >>= 8;
			}
			byte[] cipher = Crypt(key, plain, kassenId, belegNr);
			if (cipher == null) return Error;
			encoded = Convert.ToBase64String(cipher);
			return Ok;
		}

		public int Decrypt(string key, string encoded, string kassenId, string belegNr, out string decoded)
		{
			decoded = string.Empty;
			byte[] cipher = Base64Url.DecodeNormal(encoded);
			if (cipher == null || cipher.Length != CounterLength) return Error;
			byte[] plain = Crypt(key, cipher, kassenId, belegNr);
			if (plain == null) return Error;
			long value = 0;
			for (int i = 0; i < CounterLength; i++) value = (value << 8) | plain[i];
			decoded = value.ToString(CultureInfo.InvariantCulture);
			return Ok;
		}

		/// <summary>XOR with the AES-ICM keystream (one block is enough for 8 bytes); null on a bad key or id.</summary>
		private static byte[] Crypt(string key, byte[] input, string kassenId, string belegNr)
		{
			if (kassenId == null || belegNr == null) return null;
			byte[] keyBytes = Base64Url.DecodeNormal(key);
			if (keyBytes == null || keyBytes.Length != 32) return null;
			byte[] iv = new byte[16];
			Array.Copy(SHA256.HashData(Encoding.UTF8.GetBytes(kassenId + belegNr)), iv, 16);
			using (Aes aes = Aes.Create())
			{
				aes.Key = keyBytes;
				byte[] keystream = aes.EncryptEcb(iv, PaddingMode.None);
				byte[] output = new byte[input.Length];
				for (int i = 0; i < input.Length; i++) output[i] = (byte)(input[i] ^ keystream[i]);
				return output;
			}
		}
	}
}
