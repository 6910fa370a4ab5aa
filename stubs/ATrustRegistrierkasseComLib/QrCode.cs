// Stand-in for A-Trust's a.sign RK signature-card COM library (ATrustRegistrierkasseComLib; the card is a
// device and cannot be had here). Its QR helper is done here with QRCoder: BitmapByteQRCode (no System.Drawing)
// writes the code as a BMP file. The scale factor is the pixels per module; the margin is the quiet zone in
// modules (QRCoder always adds 4, which is cut to the margin set). EncodeFromJWS builds the RKSV
// machine-readable code from a compact JWS: the decoded payload + "_" + the signature in Base64.
// Return codes: 0 = ok, 1 = error.
using System;
using System.Collections;
using System.IO;
using System.Text;
using QRCoder;

namespace ATrustRegistrierkasseComLib
{
	public interface IQrCode
	{
		void SetScaleFactor(int scaleFactor);
		void SetMargin(int margin);
		int Encode(string data, string bmpPath);
		int EncodeFromJWS(string jws, string bmpPath);
	}

	public interface QrCode : IQrCode
	{
	}

	public class QrCodeClass : QrCode
	{
		private const int Ok = 0;
		private const int Error = 1;
		private const int QrCoderQuietZone = 4;

		private int _scaleFactor = 4;
		private int _margin = 4;

		public void SetScaleFactor(int scaleFactor)
		{
			_scaleFactor = Math.Max(1, scaleFactor);
		}

		public void SetMargin(int margin)
		{
			_margin = Math.Max(0, margin);
		}

		public int Encode(string data, string bmpPath)
		{
			if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(bmpPath)) return Error;
			try
			{
				using (var generator = new QRCodeGenerator())
				using (QRCodeData qrData = generator.CreateQrCode(data, QRCodeGenerator.ECCLevel.M))
				{
					SetQuietZone(qrData, _margin);
					using (var bitmap = new BitmapByteQRCode(qrData))
					{
						File.WriteAllBytes(bmpPath, bitmap.GetGraphic(_scaleFactor));
					}
				}
				return Ok;
			}
			catch (Exception)
			{
				return Error;
			}
		}

		public int EncodeFromJWS(string jws, string bmpPath)
		{
			if (string.IsNullOrEmpty(jws)) return Error;
			string[] parts = jws.Split('.');
			if (parts.Length != 3) return Error;
			byte[] payload = Base64Url.Decode(parts[1]);
			byte[] signature = Base64Url.Decode(parts[2]);
			if (payload == null || signature == null || signature.Length == 0) return Error;
			string machineReadable = Encoding.UTF8.GetString(payload) + "_" + Convert.ToBase64String(signature);
			return Encode(machineReadable, bmpPath);
		}

		/// <summary>Replaces QRCoder's 4-module quiet zone by <paramref name="margin"/> modules on each side.</summary>
		private static void SetQuietZone(QRCodeData qrData, int margin)
		{
			var rows = qrData.ModuleMatrix;
			int inner = rows.Count - 2 * QrCoderQuietZone;
			int size = inner + 2 * margin;
			var newRows = new BitArray[size];
			for (int y = 0; y < size; y++)
			{
				var row = new BitArray(size);
				int srcY = y - margin + QrCoderQuietZone;
				if (y >= margin && y < margin + inner)
				{
					for (int x = 0; x < inner; x++) row[margin + x] = rows[srcY][QrCoderQuietZone + x];
				}
				newRows[y] = row;
			}
			rows.Clear();
			rows.AddRange(newRows);
		}
	}
}
