/*
 * Models a license: key, type, validity window, customer and products. It is read either from
 * plain XML or from an encrypted stream that LicenseHelper decrypts into XML. It is written by
 * building XML with GetXmlData and encrypting it with a supplied key pair. Every load path ends in
 * Load(XmlDocument), which fills the customer and products children and resets each to defaults
 * when its element is missing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Powerlifter.Binding;

namespace Powerlifter.Licensing
{
	public class LicenseFile
	{
		/// <summary>
		/// Being expression-bodied, this calls LicenseHelper.LoadPublicKey again on every use
		/// rather than caching a key.
		/// </summary>
		private static RSACryptoServiceProvider m_PublicKey => LicenseHelper.LoadPublicKey();

		private string m_Key;
		private LicenseType m_Type;
		private DateTime? m_ValidFrom;
		private DateTime? m_ValidTo;
		private LicenseCustomer m_Customer;
		private LicenseProducts m_Products;
		/// <summary>
		/// Set only when Load reads a seekable stream; otherwise it keeps its previous value, which
		/// is null for a new instance.
		/// </summary>
		private byte[] m_EncryptedData;

		public string Key
		{
			get { return m_Key; }
			set { m_Key = value; }
		}

		public LicenseType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public DateTime? ValidFrom
		{
			get { return m_ValidFrom; }
			set { m_ValidFrom = value; }
		}

		public DateTime? ValidTo
		{
			get { return m_ValidTo; }
			set { m_ValidTo = value; }
		}

		public bool IsFuture
		{
			get
			{
				// Compares dates only, so a license starting later today is not in the future.
				if (m_ValidFrom.HasValue)
					return m_ValidFrom.Value.Date > DateTime.Today;
				return false;
			}
		}

		public bool IsValid
		{
			get
			{
				var today = DateTime.Today;
				// Both bounds are inclusive whole days and a missing bound is open, so a license
				// whose ValidTo falls at any time today is still valid.
				if ((!m_ValidFrom.HasValue || (m_ValidFrom.Value.Date <= today)) && (!m_ValidTo.HasValue || (m_ValidTo.Value.Date >= today)))
					return true;
				else
					return false;
			}
		}

		public LicenseCustomer Customer
		{
			get { return m_Customer; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseProducts Products
		{
			get { return m_Products; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public byte[] EncryptedData
		{
			get { return m_EncryptedData; }
		}

		[ObjectViewSettings(ObjectViewUsage.Ignore)]
		public LicenseProduct Global
		{
			get { return m_Products.Global; }
		}

		public LicenseFile()
		{
			m_Type = LicenseType.Limited;
			// New files start as Limited and valid from now, with no end date.
			m_ValidFrom = DateTime.Now;
			m_Customer = new LicenseCustomer(this);
			m_Products = new LicenseProducts(this);
		}

		public void Load(XmlDocument doc)
		{
			m_Key = XmlUtils.GetNodeValue<string>(doc.DocumentElement, "key");
			// A missing type element falls back to Limited.
			m_Type = XmlUtils.GetNodeValue<LicenseType>(doc.DocumentElement, "type", LicenseType.Limited, null);
			m_ValidFrom = XmlUtils.GetNodeValue<DateTime?>(doc.DocumentElement, "validFrom");
			if (m_ValidFrom.HasValue) // xml := utc ==> convert to local:
				m_ValidFrom = m_ValidFrom.Value.ToLocalTime();
			m_ValidTo = XmlUtils.GetNodeValue<DateTime?>(doc.DocumentElement, "validTo");
			if (m_ValidTo.HasValue) // xml := utc ==> convert to local:
				m_ValidTo = m_ValidTo.Value.ToLocalTime();
			XmlNode custNode = doc.DocumentElement.SelectSingleNode("customer");
			if (custNode != null)
				m_Customer.Load(custNode);
			else
				m_Customer.SetDefaults();
			XmlNode prodsNode = doc.DocumentElement.SelectSingleNode("products");
			if (prodsNode != null)
				m_Products.Load(prodsNode);
			else
				m_Products.SetDefaults();
		}

		public void Load(Stream stream, RSACryptoServiceProvider key, bool verify)
		{
			XmlDocument doc = new XmlDocument();
			// A null XmlResolver stops the parser from fetching external resources.
			doc.XmlResolver = null;
			if (stream.CanSeek)
			{
				// Reading the raw bytes moves the stream to its end, so the position is restored
				// for DecryptData to read the same bytes.
				long pos = stream.Position;
				m_EncryptedData = Streams.ReadToBytes(stream);
				stream.Seek(pos, SeekOrigin.Begin);
			}
			// The decrypted bytes go into a read-only MemoryStream that is parsed as XML.
			using (Stream stream2 = new MemoryStream(LicenseHelper.DecryptData(stream, key), false))
				doc.Load(stream2);
			this.Load(doc);
		}

		public void Load(Stream stream)
		{
			this.Load(stream, m_PublicKey, true);
		}

		public static LicenseFile LoadFromBuffer(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data, false))
				return LoadFromStream(stream);
		}

		public static LicenseFile LoadFromStream(Stream stream, RSACryptoServiceProvider key, bool verify)
		{
			LicenseFile file = new LicenseFile();
			file.Load(stream, key, verify);
			return file;
		}

		public static LicenseFile LoadFromStream(Stream stream)
		{
			return LoadFromStream(stream, m_PublicKey, true);
		}

		public static LicenseFile LoadFromResource(Type baseType, string name)
		{
			LicenseFile file = new LicenseFile();
			// The resource name is prefixed with the namespace of baseType. Names ending in .xml
			// are read as plain XML; anything else is decrypted with the built-in public key.
			using (Stream stream = baseType.Assembly.GetManifestResourceStream(baseType.Namespace + "." + name))
			{
				if (name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(stream);
					file.Load(doc);
				}
				else
					file.Load(stream);
			}
			return file;
		}

		public static LicenseFile LoadFromFile(string fileName)
		{
			using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				return LicenseFile.LoadFromStream(stream);
		}

		public XmlDocument GetXmlData()
		{
			XmlDocument doc = new XmlDocument();
			// The root element is license. The key is written only when it is not empty, the type
			// always, and each date only when set.
			doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n" + "<license />");
			if (!Strings.IsEmpty(m_Key))
				XmlUtils.SetNodeValue<string>(doc.DocumentElement, "key", m_Key);
			XmlUtils.SetNodeValue<LicenseType>(doc.DocumentElement, "type", m_Type);
			if (m_ValidFrom.HasValue)
				XmlUtils.SetNodeValue<DateTime>(doc.DocumentElement, "validFrom", m_ValidFrom.Value);
			if (m_ValidTo.HasValue)
				XmlUtils.SetNodeValue<DateTime>(doc.DocumentElement, "validTo", m_ValidTo.Value);
			// Customer and products append their own elements to the root, after the scalar
			// fields.
			m_Customer.Save(doc.DocumentElement);
			m_Products.Save(doc.DocumentElement);
			return doc;
		}

		public void Save(Stream stream, RSACryptoServiceProvider keyPair)
		{
			XmlDocument doc = GetXmlData();
			byte[] data;
			using (MemoryStream stream2 = new MemoryStream())
			{
				doc.Save(stream2);
				// Rewinding lets EncryptData read the serialized XML from its start.
				stream2.Seek(0, SeekOrigin.Begin);
				data = LicenseHelper.EncryptData(stream2, keyPair);
			}
			stream.Write(data, 0, data.Length);
		}

		public void Save(string fileName, RSACryptoServiceProvider keyPair)
		{
			using (Stream stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
			{
				// OpenOrCreate does not truncate, so the length is reset to leave no trailing
				// bytes from a longer previous file.
				stream.SetLength(0);
				Save(stream, keyPair);
			}
		}

		public override string ToString()
		{
			// Limited licenses show a localized not-registered message; all others show the
			// customer's display name.
			if (m_Type == LicenseType.Limited)
				return Powerlifter.Properties.Messages.LicenseNotRegistered;
			return m_Customer.ToString();
		}
	}
}
