/*
 * Manages the app's license files. It loads them from a Licenses folder under the app files
 * directory, keeps them sorted so the preferred license comes first, and answers feature and
 * restriction queries from the licenses that pass validation. New or renewed licenses come from
 * the license server: a request is built as XML, encrypted with a public key and posted, and the
 * returned license is stored through AddLicense, which writes the file, re-sorts the list and
 * refreshes Current. The list, the path map and Current are kept in step by LoadLicenses,
 * AddLicense and RemoveLicense, and UpdateLicensesAsync calls the last two from a background
 * thread. Until the list is filled, every query sees no licenses.
 */
using System;
using System.Xml;
using System.Linq;
using System.Net;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;

using Android.Content;
using Android.Accounts;

using Xamarin.InAppBilling;

using Powerlifter;
using Powerlifter.Licensing;
using Powerlifter.Collections;
using Powerlifter.Network.Http;

namespace PowerSIGNAL
{
	public sealed class LicensesManager
	{
		private Context m_Context;
		/// <summary>
		/// This is the first license yielded by EnumerateValidLicenses(false, true), recomputed by
		/// EnsureCurrentLicense. It is null when no license passes.
		/// </summary>
		private LicenseFile m_Current;
		private const string LIC_SERVER_URL = "https://licenses.example/api/stores/";
		/// <summary>
		/// Maps each license file path, compared case-insensitively, to the license loaded from it.
		/// RemoveLicense uses it to find the file to delete for a key.
		/// </summary>
		private Dictionary<string, LicenseFile> m_Files;
		/// <summary>
		/// Holds the same licenses in CompareLicenses order. The queries walk it front to back, so
		/// the first license that passes decides the answer.
		/// </summary>
		private GenericList<LicenseFile> m_List;
		/// <summary>
		/// Caches regexes built by EnsureRegex, keyed by the exact wildcard pattern text.
		/// </summary>
		private Dictionary<string, Regex> m_Cache;

		public LicenseFile Current
		{
			get { return m_Current; }
		}

		public GenericList<LicenseFile> List
		{
			get { return m_List; }
		}

		public LicensesManager(Context ctx)
		{
			m_Context = ctx;
			m_Files = new Dictionary<string, LicenseFile>(StringComparer.OrdinalIgnoreCase);
			m_List = new GenericList<LicenseFile>();
			m_Cache = new Dictionary<string, Regex>();
		}

		/// <summary>
		/// Only the first passing license is looked at. The method answers false just when that
		/// license is not of the Limited type, and true when the list is empty or no license
		/// passes.
		/// </summary>
		public bool NeedRegistration()
		{
			if (m_List.Count == 0)
				return true;

			foreach (LicenseFile lic in EnumerateValidLicenses(false, true))
				return (lic.Type == LicenseType.Limited); // free version

			return true; // expired or missing license
		}

		/// <summary>
		/// The private IsRestrictionViolated never reports a violation, so this is true exactly
		/// when no license has IsValid set, including when the list is empty.
		/// </summary>
		public bool NeedDataCorrection()
		{
			foreach (LicenseFile lic in EnumerateValidLicenses(false, false))
				return false; // ok, not required

			return true; // some data correction is requred
		}

		public DateTime? GetValidTo(string featureName, bool includeFuture = false)
		{
			return GetValidTo(new string[] { featureName }, includeFuture);
		}

		/// <summary>
		/// Scans every license, not only passing ones, and keeps the latest ValidTo among those
		/// that are valid (or future, when asked) and whose PowerSIGNAL product has any of the
		/// features. The first match is taken as is, even with a null ValidTo; once a value is
		/// held, null ValidTo entries are skipped. For example, matches with ValidTo A, null and a
		/// later B give B, while a lone match with null gives null.
		/// </summary>
		public DateTime? GetValidTo(string[] features, bool includeFuture = false)
		{
			DateTime? validTo = null;

			foreach (LicenseFile lic in m_List)
			{
				if ((!lic.IsValid) && (!(includeFuture && lic.IsFuture)))
					continue;

				if (!lic.Products.PowerSIGNAL.Features.HasAny(features))
					continue;

				if (validTo.HasValue)
				{
					if (!lic.ValidTo.HasValue)
						continue;

					if ((lic.ValidTo.HasValue) && (lic.ValidTo.Value <= validTo.Value))
						continue;
				}

				validTo = lic.ValidTo;
			}

			return validTo;
		}

		/// <summary>
		/// Because the list is sorted, the first passing license is the preferred one by
		/// CompareLicenses.
		/// </summary>
		private void EnsureCurrentLicense()
		{
			if (m_List.Count > 0)
			{
				foreach (LicenseFile lic in EnumerateValidLicenses(false, true))
				{
					m_Current = lic;
					return;
				}
			}

			m_Current = null;
		}

		/// <summary>
		/// Returns at once and checks each license key with the server on a below-normal priority
		/// thread. A key the server answers with 404 or 403 is removed locally, and all other
		/// failures are ignored.
		/// </summary>
		public void UpdateLicensesAsync()
		{
			// The keys are copied first because the validation loop calls AddLicense and
			// RemoveLicense, which change m_List while it would otherwise be enumerated.
			List<string> keys = new List<string>();

			foreach (LicenseFile lic in m_List)
				keys.Add(lic.Key);

			Thread thrd;

			thrd = new Thread((o) =>
				{
					foreach (string licenseKey in (List<string>)o)
					{
						try
						{
							this.SendValidateRequest(licenseKey);
						}
						catch (LicenseException ex)
						{
							// Only these two statuses drop the license; network errors or other
							// statuses leave it in place.
							if ((ex.Status == 404) || (ex.Status == 403))
							{
								try
								{
									this.RemoveLicense(licenseKey);
								}
								catch {}
							}
						}
						catch {}
					}
				});

			thrd.Priority = ThreadPriority.BelowNormal;
			thrd.Start(keys);
		}

		/// <summary>
		/// Rebuilds all state from disk. If the folder is missing, the list stays empty and Current
		/// stays null.
		/// </summary>
		public void LoadLicenses()
		{
			// Load from files

			m_List.Clear();
			m_Files.Clear();
			m_Current = null;

			string path = Files.CombinePaths(m_Context.FilesDir.AbsolutePath, "Licenses");

			if (!Directory.Exists(path))
				return;

			LicenseFile lic;
			string[] files = Files.SearchFiles(path, "*.lic", true);

			foreach (string file in files)
			{
				try
				{
					lic = LicenseFile.LoadFromFile(file);
				}
				catch
				{
					// A file that fails to load is deleted unless it is read-only, and loading
					// continues with the next file.
					FileInfo fi = new FileInfo(file);

					if (!fi.IsReadOnly)
						File.Delete(file);

					continue;
				}

				m_List.Add(lic);
				m_Files.Add(file, lic);
			}

			if (m_List.Count > 1)
			{
				m_List.Sort(CompareLicenses);
			}

			EnsureCurrentLicense();
		}

		public LicenseFile GetLicense(string licenseKey)
		{
			foreach (LicenseFile lic in m_List)
			{
				if (string.Compare(lic.Key, licenseKey, true) == 0)
				{
					return lic;
				}
			}

			return null;
		}

		/// <summary>
		/// Stores a server-issued license. Limited licenses are rejected. Any license with the same
		/// key is removed first, then the encrypted bytes are written to Licenses/&lt;key&gt;.lic
		/// and the license is added and the list re-sorted.
		/// </summary>
		public void AddLicense(LicenseFile lic)
		{
			if (lic.Type == LicenseType.Limited)
				throw new ArgumentOutOfRangeException("lic.Type");

			bool hasOld = (this.GetLicense(lic.Key) != null);
			// Retries apply only when a license with this key already existed, since its old file
			// is what gets replaced.
			int retryCount = 1;

			do
			{
				try
				{
					this.RemoveLicense(lic.Key);

					string licensesRoot = Files.CombinePaths(m_Context.FilesDir.AbsolutePath, "Licenses");

					if (!Directory.Exists(licensesRoot))
						Directory.CreateDirectory(licensesRoot);

					string filePath = Files.CombinePaths(licensesRoot, lic.Key + ".lic");
					File.WriteAllBytes(filePath, lic.EncryptedData);

					m_List.Add(lic);
					m_Files.Add(filePath, lic);

					if (m_List.Count > 1)
					{
						m_List.Sort(CompareLicenses);
					}

					break;
				}
				catch (IOException ex)
				{
					// retryCount starts at 1, so attempts 1 to 9 sleep 100 ms and try again, and a
					// failure on attempt 10 is rethrown. A brand-new key rethrows on the first
					// IOException.
					if ((!hasOld) || (retryCount >= 10))
						throw ex;

					Thread.Sleep(100);
					retryCount++;
					continue;
				}
				finally
				{
					// Runs after every attempt, failed ones too, so Current reflects whatever
					// state the list is left in.
					EnsureCurrentLicense();
				}
			}
			while (true);
		}

		public void RemoveLicense(string licenseKey)
		{
			// Matches are collected before anything is removed, because removing from m_Files
			// inside its own foreach would throw.
			List<KeyValuePair<string, LicenseFile>> removedList = new List<KeyValuePair<string, LicenseFile>>();

			foreach (KeyValuePair<string, LicenseFile> kvp in m_Files)
			{
				if (string.Compare(kvp.Value.Key, licenseKey, true) == 0)
				{
					removedList.Add(kvp);
				}
			}

			// When nothing matches, Current is left as it was.
			if (removedList.Count == 0)
				return;

			foreach (KeyValuePair<string, LicenseFile> kvp in removedList)
			{
				if (File.Exists(kvp.Key))
					File.Delete(kvp.Key);

				m_List.Remove(kvp.Value);
				m_Files.Remove(kvp.Key);
			}

			EnsureCurrentLicense();
		}

		/// <summary>
		/// Serializes the XML document and encrypts it with the public key from LicenseHelper. The
		/// resulting bytes are the body posted by both server requests.
		/// </summary>
		private byte[] EncryptRequest(XmlDocument doc)
		{
			// Encrypt

			RSACryptoServiceProvider rsa = null;

			try
			{
				rsa = LicenseHelper.LoadPublicKey();

				using (MemoryStream ms = new MemoryStream())
				{
					doc.Save(ms);
					// Rewinds the stream so EncryptData reads the document from its start and not
					// from the end of what Save wrote.
					ms.Seek(0, SeekOrigin.Begin);

					return LicenseHelper.EncryptData(ms, rsa);
				}
			}
			finally
			{
				// The key is disposed even when loading the key or encrypting throws.
				if (rsa != null)
					rsa.Dispose();
			}
		}

		/// <summary>
		/// Builds an Order request for a store purchase, posts it, and stores the returned license
		/// through AddLicense. ValidFrom defaults to now, is replaced by PurchaseTime when that is
		/// positive, and is replaced again by a parsable timestamp in the payload.
		/// </summary>
		public LicenseFile SendLicenseRequest(Purchase purchase, string purchaseData, Account[] accounts)
		{
			string deviceId = null;
			DateTime validFrom = DateTime.Now;

			if (purchase.PurchaseTime > 0)
				validFrom = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(purchase.PurchaseTime);

			if (purchase.DeveloperPayload != null)
			{
				// The payload is split on '|': the second field, if present, is the device ID and
				// the third is a timestamp. A payload with no '|' sets neither value.
				string[] payload = purchase.DeveloperPayload.Split('|');

				if (payload.Length > 1)
					deviceId = payload[1];

				if (payload.Length > 2)
					validFrom = Dates.Parse(payload[2], "yyyy-MM-ddTHH:mm:sszzz") ?? validFrom;
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Order />");

			doc.DocumentElement.SetNodeValue<int>("Store", 1);
			doc.DocumentElement.SetNodeValue<int>("Application", 1);
			doc.DocumentElement.SetNodeValue<string>("OrderID", purchase.OrderId);

			if (!Strings.IsEmpty(purchaseData))
				doc.DocumentElement.SetNodeValue<string>("OrderData", purchaseData);

			doc.DocumentElement.SetNodeValue<string>("ProductID", purchase.ProductId);
			doc.DocumentElement.SetNodeValue<string>("Purchase/Token", purchase.PurchaseToken);
			doc.DocumentElement.SetNodeValue<DateTime>("Purchase/ValidFrom", validFrom);

			// The product ID prefix sets the length: one year for year licenses, seven days for
			// week, and one day for adhoc and trial. Any other ID sends no ValidTo.
			if (purchase.ProductId.StartsWith("license_year"))
			{
				doc.DocumentElement.SetNodeValue<DateTime>("Purchase/ValidTo",
					validFrom.AddYears(1));
			}
			else if (purchase.ProductId.StartsWith("license_week"))
			{
				doc.DocumentElement.SetNodeValue<DateTime>("Purchase/ValidTo",
					validFrom.AddDays(7));
			}
			else if (purchase.ProductId.StartsWith("license_adhoc"))
			{
				doc.DocumentElement.SetNodeValue<DateTime>("Purchase/ValidTo",
					validFrom.AddDays(1));
			}
			else if (purchase.ProductId.StartsWith("license_trial"))
			{
				doc.DocumentElement.SetNodeValue<DateTime>("Purchase/ValidTo",
					validFrom.AddDays(1));
			}

			if (accounts != null)
			{
				if (accounts.Length > 0)
				{
					foreach (Account account in accounts)
					{
						// One Account node per account, with the type as an attribute and the name
						// as the text; a null or empty array adds none.
						XmlNode accountNode = XmlUtils.CreateNode(doc.DocumentElement, "Account");

						accountNode.SetNodeValue<string>("@type", account.Type);
						accountNode.SetNodeValue<string>(".", account.Name);
					}
				}
			}

			// ---

			string machineName = Powerlifter.NetUtils.GetMachineName();
			// For example, a model M running release R with codename C gives "M [R C]", with runs
			// of whitespace collapsed.
			string deviceInfo = (Android.OS.Build.Model + " [" + Android.OS.Build.VERSION.Release + " " + Android.OS.Build.VERSION.Codename + "]").WhitespacesToSpaces(true);

			if (!Strings.IsEmpty(deviceId))
				doc.DocumentElement.SetNodeValue<string>("Device/ID", deviceId);

			if (!Strings.IsEmpty(machineName))
				doc.DocumentElement.SetNodeValue<string>("Device/Name", machineName);

			doc.DocumentElement.SetNodeValue<string>("Device/Info", deviceInfo);

			// ---

			HttpClient hc = new HttpClient();
			// The timeout is set in milliseconds, so 60 seconds becomes 60000.
			hc.Timeout = (int)TimeSpan.FromSeconds(60).TotalMilliseconds;

			string requestUrl = LIC_SERVER_URL + "purchased.ashx";

			byte[] data = this.EncryptRequest(doc);

			using (MemoryStream ms = new MemoryStream(data, false))
			{
				using (MemoryStream lfs = new MemoryStream())
				{
					HttpStatusCode status = hc.Post(requestUrl, ms, lfs);

					// Any status other than OK throws with the numeric status, and nothing is
					// stored.
					if (status != HttpStatusCode.OK)
						throw new LicenseException((int)status, null);

					lfs.Seek(0, SeekOrigin.Begin);

					LicenseFile lic = LicenseFile.LoadFromStream(lfs);

					// The server's license is persisted and added before it is returned, and
					// Current is refreshed.
					this.AddLicense(lic);
					return lic;
				}
			}
		}

		/// <summary>
		/// Asks the server to re-issue the license for a key and stores the answer through
		/// AddLicense, replacing the local copy.
		/// </summary>
		private void SendValidateRequest(string licenseKey)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Validate />");

			doc.DocumentElement.SetNodeValue<int>("Store", 1);
			doc.DocumentElement.SetNodeValue<int>("Application", 1);
			doc.DocumentElement.SetNodeValue<string>("LicenseKey", licenseKey);

			HttpClient hc = new HttpClient();
			hc.Timeout = (int)TimeSpan.FromSeconds(60).TotalMilliseconds;

			string requestUrl = LIC_SERVER_URL + "validate.ashx";

			byte[] data = this.EncryptRequest(doc);

			using (MemoryStream ms = new MemoryStream(data, false))
			{
				using (MemoryStream lfs = new MemoryStream())
				{
					HttpStatusCode status = hc.Post(requestUrl, ms, lfs);

					// The thrown status is what UpdateLicensesAsync inspects to decide whether to
					// delete the license.
					if (status != HttpStatusCode.OK)
						throw new LicenseException((int)status, null);

					lfs.Seek(0, SeekOrigin.Begin);

					LicenseFile lic = LicenseFile.LoadFromStream(lfs);

					this.AddLicense(lic);
					return;
				}
			}
		}

		/// <summary>
		/// Compares the purchase with the STORE, ORDER_ID and PURCHASE_TOKEN restrictions of every
		/// license, valid or not. Order ID and token are compared case-insensitively, and the store
		/// must be 1.
		/// </summary>
		public bool ExistsLicense(Purchase purchase)
		{
			foreach (LicenseFile existsLic in m_List)
			{
				int lstore = existsLic.Products.PowerSIGNAL.Restrictions.GetValue<int>("STORE");
				string lorderId = existsLic.Products.PowerSIGNAL.Restrictions.GetValue<string>("ORDER_ID");
				string ltoken = existsLic.Products.PowerSIGNAL.Restrictions.GetValue<string>("PURCHASE_TOKEN");

				// Store = Google Play && Order Id && Purchase Token

				if ((lstore == 1) &&
					(string.Compare(purchase.OrderId, lorderId, true) == 0) &&
					(string.Compare(purchase.PurchaseToken, ltoken, true) == 0))
				{
					return true;
				}
			}

			return false;
		}

		private LicenseProduct GetProduct(LicenseFile lic)
		{
			// Selects the product entry keyed by this assembly's file location.
			return lic.Products.GetProduct(typeof(LicensesManager).Assembly.Location);
		}

		public bool ValidateLicense(LicenseFile lic)
		{
			return ValidateLicense(lic, false, false, null);
		}

		public bool ValidateLicense(LicenseFile lic, List<LicenseProperty> violations)
		{
			return ValidateLicense(lic, false, false, violations);
		} 

		/// <summary>
		/// Checks the restrictions of this app's product and then the Global product. With no list,
		/// it returns false at the first violation; with a list, it collects every violation and
		/// reports success when the list ends up empty.
		/// </summary>
		private bool ValidateLicense(LicenseFile lic, bool forNewData, bool skipDataRestrictions, List<LicenseProperty> violations)
		{
			LicenseContext ctx = new LicenseContext(lic);

			List<string> visitedRestrictions = new List<string>();
			LicenseProduct[] products = new LicenseProduct[] { GetProduct(lic), lic.Products.Global };

			foreach (LicenseProduct product in products)
			{
				foreach (LicenseProperty restriction in product.Restrictions)
				{
					// A restriction name that matched in the app product is skipped in Global, so
					// the product-specific entry shadows the global one. A name that did not match
					// is not marked and can still be checked in Global.
					if (!visitedRestrictions.Contains(restriction.Name, StringComparer.OrdinalIgnoreCase))
					{
						if (restriction.IsMatch(ctx))
						{
							if (this.IsRestrictionViolated(restriction, ctx, forNewData, null, skipDataRestrictions))
							{
								if (violations == null)
									return false;

								violations.Add(restriction);
							}

							visitedRestrictions.Add(restriction.Name);
						}
					}
				}
			}

			if (violations != null)
				return (violations.Count == 0);

			return true;
		}

		/// <summary>
		/// Lazy, in sorted list order, so callers that stop at the first result get the preferred
		/// passing license.
		/// </summary>
		private IEnumerable<LicenseFile> EnumerateValidLicenses(bool forNewData, bool skipDataRestrictions)
		{
			foreach (LicenseFile lic in m_List)
			{
				if (!lic.IsValid)
					continue;

				if (!this.ValidateLicense(lic, forNewData, skipDataRestrictions, null))
					continue;

				yield return lic;
			}
		}

		/// <summary>
		/// The first passing license that defines the feature in its app product, or else in
		/// Global, decides the result, reading it as a bool with true as the default. Later
		/// licenses are not consulted.
		/// </summary>
		public bool HasFeature(string name)
		{
			foreach (LicenseFile lic in EnumerateValidLicenses(false, false))
			{
				LicenseContext ctx = new LicenseContext(lic);

				LicenseProduct[] products = new LicenseProduct[] { GetProduct(lic), lic.Products.Global };

				foreach (LicenseProduct product in products)
				{
					LicenseProperty feature = product.Features.Get(name, ctx);

					if (feature == null)
						continue;

					return feature.GetValue<bool>(ctx, true);
				}
			}

			return false;
		}

		/// <summary>
		/// Tests names in order against the app product and then Global of each passing license. A
		/// name ending in '*' matches every feature whose name starts with the rest, ignoring case.
		/// </summary>
		public bool HasAnyFeature(string[] names)
		{
			foreach (LicenseFile lic in EnumerateValidLicenses(false, false))
			{
				LicenseContext ctx = new LicenseContext(lic);

				LicenseProduct[] products = new LicenseProduct[] { GetProduct(lic), lic.Products.Global };

				foreach (LicenseProduct product in products)
				{
					bool found = false;

					foreach (string name in names)
					{
						if (name.EndsWith("*"))
						{
							string prefix = name.Substring(0, name.Length - 1);

							foreach (LicenseProperty feature in product.Features)
							{
								if (feature.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
								{
									found = true;

									if (feature.GetValue<bool>(ctx, true))
										return true;
								}
							}
						}
						else
						{
							LicenseProperty feature = product.Features.Get(name, ctx);

							if (feature == null)
								continue;

							found = true;

							if (!feature.GetValue<bool>(ctx, true))
								continue;

							return true;
						}
					}

					// If any named feature was defined in this product but none was true, the
					// answer is false at once, without looking at Global or later licenses. Only
					// products that define none of the names pass the search on.
					if (found)
						return false;
				}
			}

			return false;
		}

		public T GetFeatureValue<T>(string name)
		{
			return this.GetFeatureValue(name, default(T));
		}

		/// <summary>
		/// Uses the same first-definition rule as HasFeature and returns defaultValue when no
		/// passing license defines the feature.
		/// </summary>
		public T GetFeatureValue<T>(string name, T defaultValue)
		{
			foreach (LicenseFile lic in EnumerateValidLicenses(false, false))
			{
				LicenseContext ctx = new LicenseContext(lic);

				LicenseProduct[] products = new LicenseProduct[] { GetProduct(lic), lic.Products.Global };

				foreach (LicenseProduct product in products)
				{
					LicenseProperty feature = product.Features.Get(name, ctx);

					if (feature == null)
						continue;

					return feature.GetValue<T>(ctx, defaultValue);
				}
			}

			return defaultValue;
		}

		public T GetRestrictionValue<T>(string name)
		{
			return this.GetRestrictionValue(name, default(T));
		}

		/// <summary>
		/// The value is read in the context of the license that owns the restriction found by
		/// GetRestriction.
		/// </summary>
		public T GetRestrictionValue<T>(string name, T defaultValue)
		{
			LicenseProperty lp = this.GetRestriction(name);

			if (lp == null)
				return defaultValue;

			LicenseContext ctx = new LicenseContext(lp.OwnerFile);
			return lp.GetValue(ctx, defaultValue);
		}

		public LicenseProperty GetRestriction(string name)
		{
			return this.GetRestriction(name, false);
		}

		/// <summary>
		/// Walks passing licenses and keeps the first restriction found, app product before Global.
		/// If a later license defines the name in neither product and neither product sets
		/// MergeRestrictions, the result is null even though an earlier license defined it. With
		/// ignoreConditions, lookup skips the context.
		/// </summary>
		public LicenseProperty GetRestriction(string name, bool ignoreConditions)
		{
			LicenseProperty lp = null;

			foreach (LicenseFile lic in EnumerateValidLicenses(false, true))
			{
				LicenseContext ctx = new LicenseContext(lic);

				LicenseProduct[] products = new LicenseProduct[] { GetProduct(lic), lic.Products.Global };

				bool defined = false;
				bool mergeRestrictions = false;

				foreach (LicenseProduct product in products)
				{
					if (product.MergeRestrictions)
						mergeRestrictions = true;

					LicenseProperty restriction = ignoreConditions ? product.Restrictions.Get(name) :
						product.Restrictions.Get(name, ctx);

					if (restriction == null)
						continue;

					defined = true;

					if (lp == null)
						lp = restriction;
				}

				if ((!defined) && (!mergeRestrictions))
					return null;
			}

			return lp;
		}

		public bool IsRestrictionViolated(LicenseProperty r, bool forNewData)
		{
			return IsRestrictionViolated(r, forNewData, null);
		}

		public bool IsRestrictionViolated(LicenseProperty r, bool forNewData, object newData)
		{
			LicenseContext ctx = new LicenseContext(r.OwnerFile);

			return this.IsRestrictionViolated(r, ctx, forNewData, newData);
		}

		public bool IsRestrictionViolated(LicenseProperty r, LicenseContext ctx, bool forNewData)
		{
			return IsRestrictionViolated(r, ctx, forNewData, null);
		}

		/// <summary>
		/// A restriction that does not match its context is never counted as violated.
		/// </summary>
		public bool IsRestrictionViolated(LicenseProperty r, LicenseContext ctx, bool forNewData, object newData)
		{
			if (!r.IsMatch(ctx))
				return false;

			return IsRestrictionViolated(r, ctx, forNewData, newData, false);
		}

		/// <summary>
		/// Every call ends here, so no restriction is ever reported as violated.
		/// </summary>
		private bool IsRestrictionViolated(LicenseProperty r, LicenseContext ctx, bool forNewData, object newData, bool skipDataRestrictions)
		{
			return false; // no data restrictions
		}

		/// <summary>
		/// Turns a wildcard pattern into a cached Regex and returns null when the conversion throws
		/// ArgumentException.
		/// </summary>
		private Regex EnsureRegex(string wildcardPattern)
		{
			Regex rx;

			if (!m_Cache.TryGetValue(wildcardPattern, out rx))
			{
				// A leading or trailing '*' leaves that end unanchored; otherwise the match is
				// pinned there, so "a*" matches text that starts with "a".
				bool start = !wildcardPattern.StartsWith("*");
				bool end = !wildcardPattern.EndsWith("*");

				try
				{
					rx = Strings.WildcardToRegex(wildcardPattern, start, end);
				}
				catch (ArgumentException)
				{
					// Failed patterns are not cached, so they are converted again on the next
					// call.
					return null;
				}

				m_Cache.Add(wildcardPattern, rx);
			}

			return rx;
		}

		/// <summary>
		/// Returns true as soon as any usable pattern matches any test string. Patterns that fail
		/// to convert are skipped.
		/// </summary>
		private bool MatchAny(string[] patterns, params string[] tests)
		{
			foreach (string pattern in patterns)
			{
				Regex rx = this.EnsureRegex(pattern);

				if (rx != null)
				{
					foreach (string test in tests)
					{
						if (rx.IsMatch(test))
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Valid licenses sort before invalid ones. A missing ValidFrom counts as the earliest date
		/// and a missing ValidTo as never expiring.
		/// </summary>
		private int CompareLicenses(LicenseFile lic1, LicenseFile lic2)
		{
			if (ReferenceEquals(lic1, lic2))
				return 0;

			// sort by expiration date

			if (lic1.IsValid && !lic2.IsValid)
			{
				return -1;
			}
			else if (!lic1.IsValid && lic2.IsValid)
			{
				return 1;
			}

			// sort active licenses

			DateTime validFrom1 = lic1.ValidFrom ?? DateTime.MinValue;
			DateTime validTo1 = lic1.ValidTo ?? DateTime.MaxValue;
			DateTime validFrom2 = lic2.ValidFrom ?? DateTime.MinValue;
			DateTime validTo2 = lic2.ValidTo ?? DateTime.MaxValue;

			// When the end dates differ, both branches give the same result, which depends on
			// ValidFrom alone. For two valid licenses, the one with the later ValidFrom sorts
			// first, and any other case gives 1. For two invalid licenses the sign is reversed.
			if (validTo1 < validTo2)
			{
				return ((validFrom1 > validFrom2) ? -1 : 1) * (lic1.IsValid ? 1 : -1);
			}
			else if (validTo1 > validTo2)
			{
				return ((validFrom1 > validFrom2) ? -1 : 1) * (lic1.IsValid ? 1 : -1);
			}
			else
			{
				// With equal end dates, the later start wins, then the higher Type, then the key
				// compared case-insensitively.
				if (validFrom1 > validFrom2)
				{
					return -1;
				}
				else if (validFrom1 < validFrom2)
				{
					return 1;
				}

				if (lic1.Type > lic2.Type)
				{
					return -1;
				}
				else if (lic1.Type < lic2.Type)
				{
					return 1;
				}

				return string.Compare(lic1.Key, lic2.Key, true);
			}
		}
	}

	/// <summary>
	/// Carries the license that IsMatch, Get and GetValue evaluate restrictions and features
	/// against.
	/// </summary>
	public sealed class LicenseContext
	{
		private LicenseFile m_License;

		public LicenseFile License
		{
			get { return m_License; }
		}

		public LicenseContext(LicenseFile lic)
		{
			m_License = lic;
		}
	}
}
