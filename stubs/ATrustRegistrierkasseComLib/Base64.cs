// Stand-in for A-Trust's a.sign RK signature-card COM library (ATrustRegistrierkasseComLib; the card is a
// device and cannot be had here). Its Base64 helper is done here with .NET's Convert: text is taken and given
// as UTF-8; the URL form uses '-' and '_'. padding: 1 = keep the '=' padding, 0 = strip it.
// Return codes: 0 = ok, 1 = error (the output is then the empty string).
using System;
using System.Text;

namespace ATrustRegistrierkasseComLib
{
	public interface Base64
	{
		int Encode(string text, out string encoded);
		int EncodeUrl(string text, int padding, out string encoded);
		int Decode(string base64, out string decoded);
		int DecodeUrl(string base64Url, out string decoded);
		int ReencodeUrlToNormal(string base64Url, out string base64);
		int ReencodeNormalToUrl(string base64, int padding, out string base64Url);
	}

	public class Base64Class : Base64
	{
		private const int Ok = 0;
		private const int Error = 1;

		public int Encode(string text, out string encoded)
		{
			encoded = string.Empty;
			if (text == null) return Error;
			encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
			return Ok;
		}

		public int EncodeUrl(string text, int padding, out string encoded)
		{
			encoded = string.Empty;
			if (text == null) return Error;
			encoded = Base64Url.Encode(Encoding.UTF8.GetBytes(text), padding != 0);
			return Ok;
		}

		public int Decode(string base64, out string decoded)
		{
			decoded = string.Empty;
			byte[] bytes = Base64Url.DecodeNormal(base64);
			if (bytes == null) return Error;
			decoded = Encoding.UTF8.GetString(bytes);
			return Ok;
		}

		public int DecodeUrl(string base64Url, out string decoded)
		{
			decoded = string.Empty;
			byte[] bytes = Base64Url.Decode(base64Url);
			if (bytes == null) return Error;
			decoded = Encoding.UTF8.GetString(bytes);
			return Ok;
		}

		public int ReencodeUrlToNormal(string base64Url, out string base64)
		{
			base64 = string.Empty;
			byte[] bytes = Base64Url.Decode(base64Url);
			if (bytes == null) return Error;
			base64 = Convert.ToBase64String(bytes);
			return Ok;
		}

		public int ReencodeNormalToUrl(string base64, int padding, out string base64Url)
		{
			base64Url = string.Empty;
			byte[] bytes = Base64Url.DecodeNormal(base64);
			if (bytes == null) return Error;
			base64Url = Base64Url.Encode(bytes, padding != 0);
			return Ok;
		}
	}

	/// <summary>Base64 / Base64url work shared by the classes here.</summary>
	internal static class Base64Url
	{
		public static string Encode(byte[] bytes, bool padding = false)
		{
			string s = Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_');
			return padding ? s : s.TrimEnd('=');
		}

		/// <summary>Decodes Base64url, with or without padding; null if it is not valid.</summary>
		public static byte[] Decode(string s)
		{
			if (s == null) return null;
			if (s.IndexOf('+') >= 0 || s.IndexOf('/') >= 0) return null;
			string normal = s.TrimEnd('=').Replace('-', '+').Replace('_', '/');
			switch (normal.Length % 4)
			{
				case 1: return null;
				case 2: normal += "=="; break;
				case 3: normal += "="; break;
			}
			return DecodeNormal(normal);
		}

		/// <summary>Decodes standard Base64; null if it is not valid.</summary>
		public static byte[] DecodeNormal(string s)
		{
			if (s == null) return null;
			try
			{
				return Convert.FromBase64String(s);
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}
}
