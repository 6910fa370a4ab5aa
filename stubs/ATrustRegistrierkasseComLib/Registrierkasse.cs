// Stand-in for A-Trust's a.sign RK signature-card COM library (ATrustRegistrierkasseComLib, which drives the
// a.sign RK CHIP smart card through asignp11.dll). The card is a device and cannot be had here. Instead this
// class signs with an ECDSA P-256 key that it makes itself once per process (kept nowhere), with a self-signed
// X.509 certificate for it: Sign gives a Base64 signature, SignJWS a compact JWS (ES256); ZdaId is "AT0",
// the RKSV id for a signature made without a trust service provider.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ATrustRegistrierkasseComLib
{
	/// <summary>The signature device. Return codes: 0 = ok, 1 = error.</summary>
	public interface IRegistrierkasse
	{
		/// <summary>Signs the UTF-8 bytes of <paramref name="toBeSigned"/>; result = Base64 of the ES256 signature (r||s).</summary>
		int Sign(string toBeSigned, out string result);

		/// <summary>Gives the compact JWS base64url(header).base64url(payload).base64url(signature), header {"alg":"ES256"}.</summary>
		int SignJWS(string toBeSigned, out string jws);

		/// <summary>Ends the session with the device (nothing to do here).</summary>
		int Finalize();

		/// <summary>Id of the trust service provider; "AT0" = own (self-made) certificate.</summary>
		string ZdaId { get; }

		/// <summary>Serial number of the signing certificate, hex.</summary>
		string CertificateSerial { get; }

		/// <summary>The signing certificate, Base64 of its DER form.</summary>
		string Certificate { get; }

		/// <summary>The issuer's certificate, Base64 DER: the same self-signed certificate.</summary>
		string IssuerCertificate { get; }
	}

	public class RegistrierkasseClass : IRegistrierkasse
	{
		private const int Ok = 0;
		private const int Error = 1;

		private sealed class Device
		{
			public ECDsa Key;
			public X509Certificate2 Cert;
		}

		// One key and certificate per process, made on first use.
		private static readonly Lazy<Device> TheDevice = new Lazy<Device>(MakeDevice);
		private static readonly object SignLock = new object();

		private static Device MakeDevice()
		{
			ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
			var request = new CertificateRequest("CN=WelleNex Registrierkasse AT0 stand-in, O=WelleNex, C=AT", key, HashAlgorithmName.SHA256);
			request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
			request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
			DateTimeOffset now = DateTimeOffset.UtcNow;
			X509Certificate2 cert = request.CreateSelfSigned(now.AddDays(-1), now.AddYears(10));
			return new Device { Key = key, Cert = cert };
		}

		private static byte[] SignBytes(byte[] data)
		{
			lock (SignLock)
			{
				return TheDevice.Value.Key.SignData(data, HashAlgorithmName.SHA256, DSASignatureFormat.IeeeP1363FixedFieldConcatenation);
			}
		}

		public int Sign(string toBeSigned, out string result)
		{
			result = string.Empty;
			if (toBeSigned == null) return Error;
			try
			{
				result = Convert.ToBase64String(SignBytes(Encoding.UTF8.GetBytes(toBeSigned)));
				return Ok;
			}
			catch (CryptographicException)
			{
				return Error;
			}
		}

		public int SignJWS(string toBeSigned, out string jws)
		{
			jws = string.Empty;
			if (toBeSigned == null) return Error;
			try
			{
				string signingInput = Base64Url.Encode(Encoding.UTF8.GetBytes("{\"alg\":\"ES256\"}"))
					+ "." + Base64Url.Encode(Encoding.UTF8.GetBytes(toBeSigned));
				byte[] signature = SignBytes(Encoding.ASCII.GetBytes(signingInput));
				jws = signingInput + "." + Base64Url.Encode(signature);
				return Ok;
			}
			catch (CryptographicException)
			{
				return Error;
			}
		}

		public int Finalize()
		{
			return Ok;
		}

		public string ZdaId
		{
			// Always AT0 here, whereas a card from A-Trust gives AT1, the RKSV id of that
			// provider.
			get { return "AT0"; }
		}

		public string CertificateSerial
		{
			get { return TheDevice.Value.Cert.SerialNumber; }
		}

		public string Certificate
		{
			get { return Convert.ToBase64String(TheDevice.Value.Cert.RawData); }
		}

		public string IssuerCertificate
		{
			// Here this is the signing certificate itself, as it is self-signed; with a card it is
			// the certificate of the issuing CA.
			get { return Certificate; }
		}

		// The state checks: all ok (0) once the key exists.
		public int CheckSoftware()
		{
			return EnsureDevice();
		}

		public int Initialize()
		{
			return EnsureDevice();
		}

		public int CheckCard()
		{
			return EnsureDevice();
		}

		public int LoadInfo()
		{
			return EnsureDevice();
		}

		private static int EnsureDevice()
		{
			try
			{
				return TheDevice.Value.Key != null ? Ok : Error;
			}
			catch (CryptographicException)
			{
				return Error;
			}
		}
	}
}
