// Stand-in for A-Trust's a.sign RK signature-card COM library (ATrustRegistrierkasseComLib; the card is a
// device and cannot be had here). Its SHA-256 helper is done here with .NET's SHA256. Hashes are given as
// Base64 (the form RKSV uses). HashSigVorigerBeleg gives the RKSV "Sig-Voriger-Beleg": Base64 of the first
// n bytes of SHA-256(UTF-8 of the previous receipt's JWS), -1 on failure. Other return codes: 0 = ok, 1 = error.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace ATrustRegistrierkasseComLib
{
	public interface Sha256
	{
		/// <summary>Hashes <paramref name="count"/> bytes starting at <paramref name="first"/> (a byte count, as in the COM signature).</summary>
		int HashBytes(ref byte first, int count, ref string hash);
		int HashString(string text, ref string hash);
		int HashSigVorigerBeleg(string previousJws, int bytes, out string extracted);
	}

	public class Sha256Class : Sha256
	{
		private const int Ok = 0;
		private const int Error = 1;

		public int HashBytes(ref byte first, int count, ref string hash)
		{
			if (count < 0) return Error;
			ReadOnlySpan<byte> data = MemoryMarshal.CreateReadOnlySpan(ref first, count);
			hash = Convert.ToBase64String(SHA256.HashData(data));
			return Ok;
		}

		public int HashString(string text, ref string hash)
		{
			if (text == null) return Error;
			hash = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
			return Ok;
		}

		public int HashSigVorigerBeleg(string previousJws, int bytes, out string extracted)
		{
			extracted = string.Empty;
			if (string.IsNullOrEmpty(previousJws) || bytes < 1 || bytes > 32) return -1;
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(previousJws));
			extracted = Convert.ToBase64String(hash, 0, bytes);
			return Ok;
		}
	}
}
