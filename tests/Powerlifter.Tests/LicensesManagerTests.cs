using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android;
using Android.Content;
using PowerSIGNAL;
using Powerlifter.Licensing;
using Xamarin.InAppBilling;
using Xunit;

namespace Powerlifter.Tests
{
	/// <summary>The licences manager. It keeps its files in the device's data folder: Device collection.</summary>
	[Collection("Device")]
	public sealed class LicensesManagerTests : IDisposable
	{
		static readonly DateTime Today = DateTime.Today;
		readonly string m_Data = DeviceSettings.DataFolder;
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ps-licences-" + Guid.NewGuid().ToString("N"));

		public LicensesManagerTests() { DeviceSettings.DataFolder = m_Folder; }

		public void Dispose()
		{
			DeviceSettings.DataFolder = m_Data;
			if (Directory.Exists(m_Folder))
			{
				foreach (string file in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories))
					File.SetAttributes(file, FileAttributes.Normal);
				Directory.Delete(m_Folder, true);
			}
		}

		static LicenseFile Lic(string key, LicenseType type, int? fromDays, int? toDays, params string[] features)
		{
			var lic = new LicenseFile { Key = key, Type = type, ValidFrom = fromDays.HasValue ? Today.AddDays(fromDays.Value) : (DateTime?)null, ValidTo = toDays.HasValue ? Today.AddDays(toDays.Value) : (DateTime?)null };
			foreach (string feature in features)
				lic.Products.PowerSIGNAL.Features.Add(feature, true);
			return lic;
		}

		/// <summary>Licences held as LoadLicenses holds them once they have passed the check (which needs the maker's
		/// public key): in the list, sorted by the manager's own order, the current one picked.</summary>
		static LicensesManager Held(params LicenseFile[] licences)
		{
			var manager = new LicensesManager(new ContextWrapper());
			foreach (LicenseFile lic in licences)
				manager.List.Add(lic);
			manager.List.Sort((Comparison<LicenseFile>)Delegate.CreateDelegate(typeof(Comparison<LicenseFile>), manager, "CompareLicenses"));
			typeof(LicensesManager).GetMethod("EnsureCurrentLicense", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
			return manager;
		}

		// 14. stored .lic files are loaded (here none loads), validated in the background (here the request cannot be built)
		[Fact]
		public void LoadDeletesFilesThatDoNotLoadUnlessReadOnlyAndValidationChangesNothing()
		{
			string dir = Directory.CreateDirectory(Path.Combine(m_Folder, "files", "Licenses", "old")).Parent.FullName;
			string bad = Path.Combine(dir, "bad.lic"), older = Path.Combine(dir, "old", "older.lic"), kept = Path.Combine(dir, "kept.lic"), other = Path.Combine(dir, "notes.txt");
			foreach (string file in new[] { bad, older, kept, other })
				File.WriteAllText(file, "not a licence");
			new FileInfo(kept).IsReadOnly = true;

			var manager = new LicensesManager(new ContextWrapper());
			manager.LoadLicenses();
			Assert.Empty(manager.List);
			Assert.Null(manager.Current);
			Assert.True(manager.NeedRegistration());
			Assert.False(File.Exists(bad));
			Assert.False(File.Exists(older));
			Assert.True(File.Exists(kept));
			Assert.True(File.Exists(other));

			var year = Lic("YEAR-1", LicenseType.Paid, -10, 300, "license_year");
			manager = Held(year);
			manager.UpdateLicensesAsync();
			Thread.Sleep(1000);
			Assert.Same(year, manager.Current);
			Assert.Single(manager.List);
			Assert.Equal(new[] { kept, other }, Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f));
		}

		[Fact]
		public void LicencesSortValidFirstThenLatestStartAndTheFirstValidIsCurrent()
		{
			var expired = Lic("EXPIRED", LicenseType.Paid, -40, -1, "license_year");
			var future = Lic("FUTURE", LicenseType.Paid, 5, 30, "license_week");
			var older = Lic("OLDER", LicenseType.Paid, -10, 10, "license_week");
			var newer = Lic("NEWER", LicenseType.Paid, -5, 100, "license_year");
			var manager = Held(expired, future, older, newer);
			Assert.Equal(new[] { "NEWER", "OLDER", "EXPIRED", "FUTURE" }, manager.List.Select(l => l.Key));
			Assert.Same(newer, manager.Current);
			Assert.False(manager.NeedRegistration());
			Assert.False(manager.NeedDataCorrection());

			// same dates: the higher type first, then by key
			manager = Held(Lic("B", LicenseType.Trial, -1, 1), Lic("Z", LicenseType.Paid, -1, 1), Lic("A", LicenseType.Trial, -1, 1));
			Assert.Equal(new[] { "Z", "A", "B" }, manager.List.Select(l => l.Key));

			// nothing valid now: no current licence, registration needed; a free (limited) current one needs it too
			manager = Held(expired, future);
			Assert.Null(manager.Current);
			Assert.True(manager.NeedRegistration());
			Assert.True(manager.NeedDataCorrection());
			Assert.True(Held(Lic("FREE", LicenseType.Limited, -1, null)).NeedRegistration());
		}

		[Fact]
		public void ValidityDatesIncludeTheirEndDayAndValidToTakesTheLatestEnd()
		{
			Assert.True(Lic("X", LicenseType.Paid, 0, 0).IsValid);
			Assert.False(Lic("X", LicenseType.Paid, -2, -1).IsValid);
			Assert.True(Lic("X", LicenseType.Paid, null, null).IsValid);
			Assert.True(Lic("X", LicenseType.Paid, 1, 2).IsFuture);
			Assert.False(Lic("X", LicenseType.Paid, 1, 2).IsValid);

			var day = Lic("DAY", LicenseType.Trial, -1, 1, "license_adhoc");
			var trial = Lic("TRIAL", LicenseType.Trial, -1, 3, "license_trial");
			var next = Lic("NEXT", LicenseType.Trial, 4, 5, "license_adhoc");
			var manager = Held(day, trial, next, Lic("YEAR", LicenseType.Paid, -1, 300, "license_year"));
			Assert.Equal(Today.AddDays(3), manager.GetValidTo(new[] { "license_adhoc", "license_trial" }));
			Assert.Equal(Today.AddDays(5), manager.GetValidTo(new[] { "license_adhoc", "license_trial" }, true));
			Assert.Equal(Today.AddDays(1), manager.GetValidTo("license_adhoc"));
			Assert.Null(manager.GetValidTo("license_full"));
		}

		[Fact]
		public void FeaturesAreTakenFromTheAppsProductBeforeTheGlobalOneOfValidLicences()
		{
			var lic = Lic("K", LicenseType.Paid, -1, 10, "license_week_consume");
			lic.Products.PowerSIGNAL.Features.Add("devices", "5");
			lic.Products.PowerSIGNAL.Features.Add("export", "false");
			lic.Global.Features.Add("export", "true");
			lic.Global.Features.Add("print", null);
			lic.Products.PowerLIVE.Features.Add("live", true);
			var manager = Held(lic, Lic("OLD", LicenseType.Paid, -30, -1, "license_full"));

			Assert.True(manager.HasFeature("license_week_consume"));
			Assert.False(manager.HasFeature("export")); // the app's product answers first
			Assert.True(manager.HasFeature("print")); // present without a value: on
			Assert.False(manager.HasFeature("live")); // another product's
			Assert.False(manager.HasFeature("license_full")); // expired licence
			Assert.True(manager.HasAnyFeature(new[] { "license_full", "license_week*" }));
			Assert.False(manager.HasAnyFeature(new[] { "export", "print" })); // export is defined (off) in the app's product: it decides
			Assert.Equal(5, manager.GetFeatureValue<int>("devices"));
			Assert.Equal(2, manager.GetFeatureValue("screens", 2));
		}

		[Fact]
		public void RestrictionsHoldWhenEveryValidLicenceDefinesThemAndIdentifyAStorePurchase()
		{
			var paid = Lic("PAID", LicenseType.Paid, -1, 10);
			paid.Products.PowerSIGNAL.Restrictions.Add("STORE", "1");
			paid.Products.PowerSIGNAL.Restrictions.Add("ORDER_ID", "GPA.1234");
			paid.Products.PowerSIGNAL.Restrictions.Add("PURCHASE_TOKEN", "tok-1");
			Assert.Equal(1, Held(paid).GetRestrictionValue<int>("STORE"));
			Assert.Equal("GPA.1234", Held(paid).GetRestriction("ORDER_ID").Value);
			Assert.Equal(7, Held(paid).GetRestrictionValue("SEATS", 7));

			var unrestricted = Lic("FREE-OF-IT", LicenseType.Paid, -2, 10); // started earlier: sorted after PAID
			Assert.Null(Held(paid, unrestricted).GetRestriction("STORE"));

			var manager = Held(paid);
			Assert.True(manager.ExistsLicense(new Purchase { OrderId = "gpa.1234", PurchaseToken = "TOK-1" }));
			Assert.False(manager.ExistsLicense(new Purchase { OrderId = "GPA.1234", PurchaseToken = "tok-2" }));
			Assert.Same(paid, manager.GetLicense("paid"));
			Assert.Null(manager.GetLicense("other"));
		}
	}
}
