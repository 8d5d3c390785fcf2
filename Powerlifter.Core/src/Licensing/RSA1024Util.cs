/*
 * Wraps a 1024-bit RSACryptoServiceProvider built either from an XML key string or from an snk key
 * buffer, with text, Base64 and key-XML helpers around it. FigureParams first checks a four-byte
 * RSA1 or RSA2 marker, then reads the buffer at fixed offsets. It reverses each field into the
 * big-endian order that RSAParameters and ImportParameters use. The conversion helpers return null
 * on null or empty input instead of throwing.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Powerlifter.Licensing
{
	public class RSA1024Util
	{
		protected RSACryptoServiceProvider m_rsa;
		protected Encoding m_pt_enc;
		protected SHA1CryptoServiceProvider m_sha;

		/// <summary>
		/// Offset of the four-byte marker: 8 in a private key pair buffer, 20 in a public-key
		/// buffer.
		/// </summary>
		public const int m_magic_priv_idx = 8;
		public const int m_magic_pub_idx = 20;
		public const int m_magic_size = 4;

		public RSA1024Util ()
		{
			CtorFromXml (null);
		}

		public RSA1024Util (string xmlkey)
		{
			CtorFromXml (xmlkey);
		}

		public RSA1024Util(byte[] snkbuf)
		{
			CtorFromSnkBuf (snkbuf);
		}

		protected void CtorFromXml (string xmlkey)
		{
			m_rsa = new RSACryptoServiceProvider (1024);
			// A null or empty string keeps the provider's own newly generated key pair.
			if (xmlkey == null || xmlkey.Length < 1)
				return;
			m_rsa.FromXmlString (xmlkey);
		}

		protected void CtorFromSnkBuf (byte[] snkbuf)
		{
			// An empty buffer falls back to a newly generated key, as in the parameterless
			// constructor.
			if (snkbuf == null || snkbuf.Length < 1)
			{
				CtorFromXml (null);
				return;
			}
			RSAParameters kparms = FigureParams (snkbuf);

			CspParameters cspParms = new CspParameters();
			// The provider uses the signature key slot, and the parameters read from the buffer
			// are imported into it.
			cspParms.KeyNumber = (int) KeyNumber.Signature;
			m_rsa = new RSACryptoServiceProvider (1024, cspParms);
			m_rsa.ImportParameters (kparms);
		}

		public RSACryptoServiceProvider RSA { get { return m_rsa; } }

		public Encoding PlainTextEnc
		{
			// Defaults lazily to UnicodeEncoding (UTF-16 little-endian). Setting it changes how
			// PlainTextToByte and ByteToPlainText convert.
			get { if (m_pt_enc == null) m_pt_enc = new UnicodeEncoding (); return m_pt_enc; }
			set { m_pt_enc = value; }
		}

		protected SHA1CryptoServiceProvider SHA
		{
			get { if (m_sha == null) m_sha = new SHA1CryptoServiceProvider (); return m_sha; }
		}

		public byte[] PlainTextToByte (string s)
		{
			if (s == null || s.Length < 1) return null;
			return PlainTextEnc.GetBytes (s);
		}

		public string ByteToPlainText (byte[] bytes)
		{
			if (bytes == null || bytes.Length < 1) return null;
			return PlainTextEnc.GetString (bytes);
		}

		public byte[] Base64StringToByte (string s)
		{
			if (s == null || s.Length < 1) return null;
			return Convert.FromBase64String (s);
		}

		public string ByteToBase64String (byte[] bytes)
		{
			if (bytes == null || bytes.Length < 1) return null;
			return Convert.ToBase64String (bytes);
		}

		protected static byte[] BlockCopy (byte[] source, int idx, int size)
		{
			// Returns null when the requested range runs past the end, so callers test the length
			// and copy in one step.
			if (source == null || source.Length < idx + size) return null;
			byte[] result = new byte[size];
			Buffer.BlockCopy (source, idx, result, 0, size);
			return result;
		}

		public string PrivKeyXml
		{
			get
			{
				return RSA.ToXmlString (true);
			}
		}

		public string PubKeyXml
		{
			get
			{
				return RSA.ToXmlString (false);
			}
		}

		public static bool SnkBufIsPubLength (byte[] keypair)
		{
			if (keypair == null) return false;
			// Only a buffer of exactly 160 bytes is treated as public; any other length is parsed
			// as a private key pair.
			return keypair.Length == 160;
		}

		public static bool CheckRSA1 (byte[] pubkey)
		{
			byte[] magicbytes = { (byte)'R', (byte)'S', (byte)'A', (byte)'1' };
			return CheckMagic (pubkey, magicbytes, m_magic_pub_idx);
		}

		public static bool CheckRSA2 (byte[] pubkey)
		{
			byte[] magicbytes = { (byte)'R', (byte)'S', (byte)'A', (byte)'2' };
			return CheckMagic (pubkey, magicbytes, m_magic_priv_idx);
		}

		protected static bool CheckMagic (byte[] keypair, byte[] check, int idx)
		{
			byte[] magic = BlockCopy (keypair, idx, m_magic_size);
			if (magic == null) return false;
			for (int i = 0; i < m_magic_size; i++)
				if (check[i] != magic[i]) return false;
			return true;
		}

		#region figure out the key given an snk file

		public static RSAParameters FigureParams (byte[] keypair)
		{
			RSAParameters result = new RSAParameters ();
			// Invalid input yields an empty RSAParameters rather than an exception.
			if (keypair == null || keypair.Length < 1) return result;

			bool is_pub = SnkBufIsPubLength (keypair);

			// The marker must match the buffer type: RSA1 at offset 20 for public, RSA2 at offset
			// 8 for private.
			if (is_pub && !CheckRSA1 (keypair)) return result;
			if (!is_pub && !CheckRSA2 (keypair)) return result;

			int pub_idx = (is_pub ? m_magic_pub_idx : m_magic_priv_idx);
			int pub_size = m_magic_size;
			// Private buffer offsets: marker 8, a skipped four-byte field at 12, exponent 16,
			// modulus 20, then P 148, Q 212, DP 276, DQ 340, InverseQ 404, and D from 468 to 596.
			// In a public buffer the exponent starts at 28 and the modulus spans 32 to 160, the
			// whole buffer.
			int pub_start = pub_idx + pub_size;
			int bitlen_size = 4;
			int exp_start = pub_start + bitlen_size;
			int exp_size = 4;
			int m_start = exp_start + exp_size;
			int m_size = 128; //1024/8
			int p_start = m_start + m_size;
			int p_size = 64; //m_size/2
			int q_start = p_start + p_size;
			int q_size = 64; //m_size/2
			int dp_start = q_start + q_size;
			int dp_size = 64; //m_size/2
			int dq_start = dp_start + dp_size;
			int dq_size = 64; //m_size/2
			int iq_start = dq_start + dq_size;
			int iq_size = 64; //m_size/2
			int d_start = iq_start + iq_size;
			int d_size = 128; //m_size

			result.Exponent = BlockCopy (keypair, exp_start, exp_size);
			// A private buffer shorter than 596 bytes makes BlockCopy return null for the later
			// fields, and Array.Reverse then throws ArgumentNullException.
			Array.Reverse (result.Exponent);
			result.Modulus = BlockCopy (keypair, m_start, m_size);
			Array.Reverse (result.Modulus);
			// Public buffers carry only the exponent and modulus.
			if (is_pub) return result;
			result.P = BlockCopy (keypair, p_start, p_size);
			Array.Reverse (result.P);
			result.Q = BlockCopy (keypair, q_start, q_size);
			Array.Reverse (result.Q);
			result.DP = BlockCopy (keypair, dp_start, dp_size);
			Array.Reverse (result.DP);
			result.DQ = BlockCopy (keypair, dq_start, dq_size);
			Array.Reverse (result.DQ);
			result.InverseQ = BlockCopy (keypair, iq_start, iq_size);
			Array.Reverse (result.InverseQ);
			result.D = BlockCopy (keypair, d_start, d_size);
			Array.Reverse (result.D);

			return result;
		}

		#endregion
	}
}
