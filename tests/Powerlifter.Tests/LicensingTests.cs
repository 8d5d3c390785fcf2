using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Powerlifter.Licensing;
using Xunit;

namespace Powerlifter.Tests
{
	// Every key here is made by the test itself; the maker's public key (Keys.PublicKey.snk) is not to be had.
	public class LicensingTests
	{
		const string Xml = @"<license>
  <key>ABCD-EFGH-IJKL-VBK7</key><type>Paid</type><validTo>2099-12-31 00:00:00Z</validTo>
  <customer><contact>Jan Novak</contact><organization>TJ Plzen</organization><email>jan@example.org</email>
    <properties><item key='country'><![CDATA[CZ]]></item></properties></customer>
  <products>
    <Global><restrictions merge='true'><item key='Platforms'>2</item></restrictions></Global>
    <PowerSIGNAL><features>
      <item key='Referees' condition='Platforms &gt; 1'>6</item>
      <item key='Referees'>3</item>
      <item key='Timer'><condition><![CDATA[Platforms < 3]]></condition><value>true</value></item>
    </features></PowerSIGNAL>
  </products>
</license>";

		public class Meet { public int Platforms { get; set; } }

		[Fact]
		public void LicenseSavedWithKeyLoadsBack()
		{
			using (var rsa = new RSACryptoServiceProvider(1024))
			{
				var lic = new LicenseFile { Key = LicenseHelper.GenerateCode(), Type = LicenseType.Paid, ValidTo = new DateTime(2099, 12, 31) };
				lic.Customer.Contact = "Jan Novak";
				lic.Products.PowerSIGNAL.Features.Add("Referees", 3);
				var stream = new MemoryStream();
				lic.Save(stream, rsa);
				stream.Position = 0;
				var loaded = LicenseFile.LoadFromStream(stream, rsa, true);
				Assert.Equal(lic.Key, loaded.Key);
				Assert.Equal(LicenseType.Paid, loaded.Type);
				Assert.Equal(new DateTime(2099, 12, 31), loaded.ValidTo);
				Assert.Equal("Jan Novak", loaded.ToString());
				Assert.Equal(3, loaded.Products.PowerSIGNAL.Features.GetValue<int>("Referees"));
				Assert.True(loaded.IsValid);
			}
		}

		[Fact]
		public void XmlGivesProductsFeaturesRestrictionsAndCustomer()
		{
			var doc = new XmlDocument();
			doc.LoadXml(Xml);
			var lic = new LicenseFile();
			lic.Load(doc);
			Assert.Equal("Jan Novak / TJ Plzen", lic.ToString());
			Assert.Equal("CZ", lic.Customer.Properties["country"]);
			Assert.True(lic.Global.MergeRestrictions);
			Assert.Equal(2, lic.Global.Restrictions.GetValue<int>("Platforms"));
			var features = lic.Products.GetProduct("PowerSIGNAL.exe").Features;
			Assert.Equal(6, features.GetValue("Referees", new Meet { Platforms = 2 }, 0));
			Assert.Equal(3, features.GetValue("Referees", new Meet { Platforms = 1 }, 0));
			Assert.True(features.GetValue("Timer", new Meet { Platforms = 2 }, false));
			Assert.True(features.HasAny("Nothing", "Tim*"));
			Assert.Same(lic.Products.PowerLIVE, lic.Products.GetProduct("other"));

			// saved XML holds the same license
			var again = new LicenseFile();
			again.Load(lic.GetXmlData());
			Assert.Equal("ABCD-EFGH-IJKL-VBK7", again.Key);
			Assert.Equal(new DateTime(2099, 12, 31), again.ValidTo.Value.ToUniversalTime());
			Assert.Equal("Platforms < 3", again.Products.PowerSIGNAL.Features.Get("Timer").Condition);
			Assert.Equal(6, again.Products.PowerSIGNAL.Features.GetValue("Referees", new Meet { Platforms = 2 }, 0));
			Assert.Equal("CZ", again.Customer.Properties["country"]);
		}

		[Fact]
		public void MergeAddsOrOverwritesProperties()
		{
			var primary = new LicenseFile();
			primary.Global.Restrictions.Add("Platforms", "1");
			var added = new LicenseFile();
			added.Global.Restrictions.Add("Platforms", "4");
			added.Global.Restrictions.Add("Lifters", "100");
			LicenseHelper.Merge(primary, added, false);
			Assert.Equal(1, primary.Global.Restrictions.GetValue<int>("Platforms"));
			Assert.Equal(100, primary.Global.Restrictions.GetValue<int>("Lifters"));
			LicenseHelper.Merge(primary, added, true);
			Assert.Equal(4, primary.Global.Restrictions.GetValue<int>("Platforms"));
			Assert.Equal("Not registered", new LicenseFile().ToString());
		}

		[Theory]
		// control characters computed from the code's rule: sum((n + 1) << 2k), bytes mod 36
		[InlineData("ABCD-EFGH-IJKL-VBK7", true)]
		[InlineData("ABCD-EFGH-IJKL-VBK8", false)]
		[InlineData("ABCD-EFGH-IJKM-VBK7", false)]
		[InlineData("ABCDxEFGH-IJKL-VBK7", false)]
		[InlineData("abcd-EFGH-IJKL-VBK7", false)]
		[InlineData("ABCD-EFGH-IJKL-VBK", false)]
		public void CodeValidity(string code, bool expected)
		{
			Assert.Equal(expected, LicenseHelper.IsCodeValid(code));
		}

		[Fact]
		public void GeneratedCodesAreValid()
		{
			for (int i = 0; i < 20; i++)
				Assert.True(LicenseHelper.IsCodeValid(LicenseHelper.GenerateCode()));
		}

		[Fact]
		public void EncryptionRoundTripNeedsTheSameKey()
		{
			using (var rsa = new RSACryptoServiceProvider(1024))
			using (var other = new RSACryptoServiceProvider(1024))
			{
				var plain = Encoding.UTF8.GetBytes("<license><type>Trial</type></license>");
				var data = LicenseHelper.EncryptData(new MemoryStream(plain), rsa);
				Assert.Equal(plain, LicenseHelper.DecryptData(new MemoryStream(data), rsa));
				Assert.ThrowsAny<CryptographicException>(() => LicenseHelper.DecryptData(new MemoryStream(data), other));
				Assert.Throws<InvalidDataException>(() => LicenseHelper.DecryptData(new MemoryStream(data, 0, 10), rsa));
			}
		}

		[Fact]
		public void PathsNeedingMakersKeyFail()
		{
			Assert.Null(LicenseHelper.LoadResourceFile("Keys.PublicKey.snk"));
			Assert.Throws<NullReferenceException>(() => LicenseHelper.LoadPublicKey());
			Assert.Throws<NullReferenceException>(() => LicenseFile.LoadFromStream(new MemoryStream(new byte[64])));
		}
	}
}
