/*
 * Static helpers for licensing data: Rijndael encryption and decryption of streams keyed from the
 * embedded RSA public key, loading that key from an assembly resource, making and checking
 * 19-character codes that end in a check group, and merging one license's properties into another.
 * EncryptData and DecryptData share one byte layout and derive the same key, so DecryptData reads
 * what EncryptData wrote when it is given the same public key. Merge descends from file to product
 * to property list and clones each property it copies.
 */
using Powerlifter.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Powerlifter.Licensing {
	public static class LicenseHelper {

		/// <summary>
		/// Random is not thread-safe, so GenerateCode uses m_Rand only while holding m_RandLock.
		/// </summary>
		private static readonly Random m_Rand = new Random();
		private static readonly Object m_RandLock = new Object();

		public static Byte[] EncryptData(Stream stream, RSACryptoServiceProvider rsa) {
			RSAParameters rsaParams = rsa.ExportParameters(false);
			RijndaelManaged rjdl = new RijndaelManaged();
			// The Rijndael key is the 32-byte SHA-256 hash of the public modulus, so DecryptData
			// must be given a provider with the same modulus.
			rjdl.Key = new SHA256Managed().ComputeHash(rsaParams.Modulus);
			rjdl.GenerateIV();
			using (MemoryStream ms = new MemoryStream()) {
				// Output layout is the 4-byte IV length (BitConverter byte order), then the IV,
				// then the ciphertext; DecryptData reads the parts back in that order.
				Byte[] ivLenBytes = BitConverter.GetBytes(rjdl.IV.Length);
				ms.Write(ivLenBytes, 0, ivLenBytes.Length);
				ms.Write(rjdl.IV, 0, rjdl.IV.Length);
				using (ICryptoTransform crypto = rjdl.CreateEncryptor()) {
					using (CryptoStream cs = new CryptoStream(ms, crypto, CryptoStreamMode.Write)) {
						Byte[] buffer = new Byte[1024];
						Int32 read;
						while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) {
							cs.Write(buffer, 0, read);
						}
						cs.Flush();
					}
				}
				// The CryptoStream writes its final padded block when it is disposed, so the array
				// is taken after that using block has closed.
				return ms.ToArray();
			}
		}

		public static Byte[] DecryptData(Stream stream, RSACryptoServiceProvider rsa) {
			Int32 len = 0;
			Byte[] ivLenBytes = new Byte[4];
			len = stream.Read(ivLenBytes, 0, 4);
			if (len < 4) throw new InvalidDataException("Data is corrupted!");
			Byte[] ivBytes = new Byte[BitConverter.ToInt32(ivLenBytes, 0)];
			len = stream.Read(ivBytes, 0, ivBytes.Length);
			if (len < ivBytes.Length) throw new InvalidDataException("Data is corrupted!");
			RSAParameters rsaParams = rsa.ExportParameters(false);
			RijndaelManaged rjdl = new RijndaelManaged();
			rjdl.Key = new SHA256Managed().ComputeHash(rsaParams.Modulus);
			rjdl.IV = ivBytes;
			using (MemoryStream ms = new MemoryStream()) {
				using (ICryptoTransform crypto = rjdl.CreateDecryptor()) {
					using (CryptoStream cs = new CryptoStream(stream, crypto, CryptoStreamMode.Read)) {
						Byte[] buffer = new Byte[1024];
						while ((len = cs.Read(buffer, 0, buffer.Length)) > 0) {
							ms.Write(buffer, 0, len);
						}
					}
				}
				return ms.ToArray();
			}
		}

		public static Stream LoadResourceFile(String name) {
			Type type = typeof(LicenseHelper);
			Assembly assembly;
			String id;
			id = type.Namespace + "." + name;
			assembly = type.Assembly;
			return assembly.GetManifestResourceStream(id);
		}

		public static RSACryptoServiceProvider LoadPublicKey() {
			using (Stream stream = LicenseHelper.LoadResourceFile("Keys.PublicKey.snk")) {
				Byte[] buffer = new Byte[stream.Length];
				stream.Read(buffer, 0, buffer.Length);
				RSA1024Util util = new RSA1024Util(buffer);
				return util.RSA;
			}
		}

		public static String GenerateCode() {
			String ret = String.Empty;
			lock (m_RandLock) {
				Int32 last = -1;
				Int32 ctrl = 0;
				Int32 pos = 0;
				Int32 cnt = 0;
				// The loop ends at length 15: twelve characters with a dash after every fourth,
				// e.g. "AB3K-9ZQ1-7M0C-". A draw equal to the previous value is discarded, so no
				// two neighbouring characters repeat, even across a dash.
				while (ret.Length < 15) {
					Int32 next = m_Rand.Next(36);
					if (last != next) {
						Char c = (Char)(next + (next > 9 ? 55 : 48));
						ret += c;
						cnt++;
						if (cnt % 4 == 0) ret += "-";
						last = next;
						// Each accepted value v adds (v+1) shifted left by 0, 2, 4 … 22 bits; the
						// largest possible sum stays below 2^28, well inside Int32.
						ctrl += (next + 1) << pos;
						pos += 2;
					}
				}
				// The four check characters are the four bytes of ctrl, each taken modulo 36 and
				// mapped as above. For example, a low byte of 75 gives 75 % 36 = 3, so '3'.
				for (Int32 i = 0; i < 4; i++) {
					Int32 c = (Int32)(((ctrl >> (i * 8)) & 0xFF) % 36);
					c += (c > 9 ? 55 : 48);
					Char ch = (Char)c;
					ret += ch;
				}
			}
			return ret;
		}

		public static Boolean IsCodeValid(String code) {
			if (code == null || code.Length != 19) return false;
			Int32 ctrl = 0;
			Int32 bits = 0;
			// Recomputes ctrl over the first 15 characters exactly as GenerateCode does, requiring
			// dashes at indexes 4, 9 and 14 and accepting upper-case letters and digits only.
			for (Int32 i = 0; i < code.Length - 4; i++) {
				Char c = code[i];
				if ((i + 1) % 5 == 0) { // Dash char: ignore
					if (c != '-') return false;
				} else if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z') { // Number char, add number
					Int32 n = c - (c >= 'A' ? 55 : 48);
					ctrl += (n + 1) << bits;
					bits += 2;
				} else {
					return false;
				}
			}
			for (Int32 i = 0; i < 4; i++) {
				Int32 c = (Int32)(((ctrl >> (i * 8)) & 0xFF) % 36);
				c += (c > 9 ? 55 : 48);
				Char ch = (Char)c;
				if (code[15 + i] != ch) return false;
			}
			return true;
		}

		public static void Merge(LicenseFile primary, LicenseFile added, Boolean overwrite) {
			Merge(primary.Global, added.Global, overwrite);
			Merge(primary.Products.PowerLIVE, added.Products.PowerLIVE, overwrite);
			Merge(primary.Products.PowerMP, added.Products.PowerMP, overwrite);
		}

		public static void Merge(LicenseProduct primary, LicenseProduct added, Boolean overwrite) {
			Merge(primary.Restrictions, added.Restrictions, overwrite);
			Merge(primary.Features, added.Features, overwrite);
		}

		public static void Merge(LicensePropertyList primary, LicensePropertyList added, Boolean overwrite) {
			List<String> addedNames = new List<String>();
			foreach (LicenseProperty item in added) {
				Boolean wasAdded = addedNames.Contains(item.Name, StringComparer.OrdinalIgnoreCase);
				// A property is copied when overwrite is set, when primary lacks the name, or when
				// this merge already copied that name. Old primary entries are removed only on the
				// first copy of a name, so two added X items with different conditions both
				// remain.
				if (overwrite || wasAdded || !primary.Has(item.Name)) {
					if (!wasAdded) primary.Remove(item.Name);
					LicenseProperty clone = (LicenseProperty)item.Clone();
					primary.Add(clone);
					addedNames.Add(clone.Name);
				}
			}
		}

	}
}
