/*
 * Shows the purchase screen for licenses. It offers a full license and year and week licenses
 * bought through in-app billing. It also offers a free one-day license earned by watching an ad,
 * or a free trial when no ad is available. OnCreate binds the views, starts loading an
 * interstitial and a rewarded video, and connects to billing; once connected,
 * LoadProductsAndPurchases fetches prices and owned purchases, and UpdateByProductsAndPurchases
 * and UpdateAdHocOrTrial redraw the panels. A click stores product id and item type in fields;
 * BuyRequest builds a payload, sets m_LicenseIsIssuing and, after the accounts permission and an
 * account check, BuyProduct calls the store or sends a locally made purchase to m_Licenses.
 * Request code 1 resumes a pending buy and code 2 resumes sending licenses for purchases
 * m_Licenses lacks, in both the permission and the account-chooser callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Accounts;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.InAppBilling;
using Powerlifter.Licensing;

namespace PowerSIGNAL {
	[Activity (
		Label = "@string/app_buy",
		ParentActivity = typeof(MainActivity),
		Icon = "@drawable/ic_add_shopping_cart_white_48dp",
		Exported = false,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize
	)]
	public class BuyActivity : BaseActivity {
		#region Fields

		/// <summary>
		/// Created in OnCreate; its purchase handlers are attached in Billing_OnConnected, and it
		/// is disconnected in OnDestroy only if still connected.
		/// </summary>
		private InAppBillingServiceConnection m_Billing;
		/// <summary>
		/// Store purchases for which m_Licenses.ExistsLicense returned false, kept so the
		/// permission and account-chooser callbacks with request code 2 can send license requests
		/// for them later.
		/// </summary>
		private List<Purchase> m_MissingLicenses;
		/// <summary>
		/// Cached inventory; LoadProductsAndPurchases queries the store again only when this is
		/// null or does not hold exactly three products.
		/// </summary>
		private IList<Product> m_AvailableProducts;
		/// <summary>
		/// Product id of the pending request, set by Buy_Click and read again after the
		/// asynchronous steps (ad closing, permission result, account chooser) that resume it.
		/// </summary>
		private string          m_BuyProductID;
		/// <summary>
		/// Null for the trial and ad-hoc products, which BuyProduct handles without the store;
		/// "inapp" for store products.
		/// </summary>
		private string          m_BuyItemType;
		/// <summary>
		/// Built by BuyRequest as GUID, device id and start time joined by '|', and passed
		/// unchanged to BuyProduct.
		/// </summary>
		private string          m_BuyPayload;
		/// <summary>
		/// True from BuyRequest until the license request finishes, fails or is cancelled; while
		/// set, the panel matching m_BuyProductID shows the preparing text instead of its button.
		/// </summary>
		private bool            m_LicenseIsIssuing;
		/// <summary>
		/// Filled by LoadAccounts and passed to every SendLicenseRequest call.
		/// </summary>
		private Account[] m_Accounts;

		/// <summary>
		/// Status line for billing errors; LoadProductsAndPurchases hides it once loading starts.
		/// </summary>
		private TextView    lblStatus;

		private TextView    lblLicenseFullPrice;
		private TextView    lblLicenseFullOk;
		private Button      btnLicenseFullBuy;
		private View        pnlLicenseFullBuy;
		private View        pnlContentFull;

		private TextView    lblLicenseYearPrice;
		private TextView    lblLicenseYearOk;
		private TextView    lblLicenseYearPreparing;
		private Button      btnLicenseYearBuy;
		private View        pnlContentYear;

		private TextView    lblLicenseWeekPrice;
		private TextView    lblLicenseWeekOk;
		private TextView    lblLicenseWeekPreparing;
		private Button      btnLicenseWeekBuy;
		private View        pnlContentWeek;

		private TextView         lblLicenseDayPrice;
		private TextView         lblLicenseDayOk;
		private TextView         lblLicenseDayPreparing;
		private Button           btnLicenseDayRequest;
		private View             pnlLicenseDay;
		private View             pnlContentDay;

		private TextView         lblLicenseTrialPrice;
		private TextView         lblLicenseTrialOk;
		private Button           btnLicenseTrialRequest;
		private View             pnlLicenseTrial;
		private View             pnlContentTrial;

		/// <summary>
		/// Static, so MobileAds.Initialize runs once per process even when the activity is created
		/// again.
		/// </summary>
		private static bool m_IsMobileAdsInitialized;
		private InterstitialAd m_InterstitialAd = null;
		private IRewardedVideoAd m_RewardedVideoAd = null;
		/// <summary>
		/// Set by LoadRewardedVideoAd and cleared by the listener on load or failure, since the
		/// rewarded video's loading state is tracked here rather than read from the ad.
		/// </summary>
		private bool m_RewardedVideoIsLoading = false;
		private const string m_AdMobID = "ca-app-pub-0000000000000000~0000000000";
		private const string m_License_1day_interstitial = "ca-app-pub-0000000000000000/0000000000";
		private const string m_License_1day_reward = "ca-app-pub-0000000000000000/0000000001";

		private TextView         lblPrivacyPolicy;

		/// <summary>
		/// Receives callbacks from both ads. Each event that changes whether an ad is ready ends in
		/// UpdateAdHocOrTrial, so the day panel follows ad availability; closing an ad that earns
		/// the reward starts the ad-hoc license request.
		/// </summary>
		private sealed class BuyAdListener : AdListener, IRewardedVideoAdListener {
			private BuyActivity	m_Activity;
			/// <summary>
			/// Interstitial load failures since the last successful load; at most five reloads in a
			/// row.
			/// </summary>
			private int	m_RetryCounter1;
			/// <summary>
			/// Rewarded video load failures; at most five reloads, and this counter is not reset
			/// when a video loads.
			/// </summary>
			private int	m_RetryCounter2;
			/// <summary>
			/// Set by OnRewarded and checked when the video closes, so a video closed before the
			/// reward grants nothing.
			/// </summary>
			private bool	m_Rewarded;

			internal BuyAdListener(BuyActivity activity)
				: base() {
				m_Activity = activity;
			}

			public override void OnAdLoaded() {
				m_RetryCounter1 = 0;
				m_Activity.UpdateAdHocOrTrial();
			}

			/// <summary>
			/// After the fifth retry the ad stays unloaded, which lets UpdateAdHocOrTrial fall back
			/// to the trial panel.
			/// </summary>
			public override void OnAdFailedToLoad(int errorCode) {
				if (m_RetryCounter1 < 5) {
					m_RetryCounter1++;
					m_Activity.LoadInterestialAd();
				}
				m_Activity.UpdateAdHocOrTrial();
			}

			public override void OnAdOpened() {
			}

			public override void OnAdLeftApplication() {
			}

			/// <summary>
			/// The interstitial has no reward callback, so closing it counts as watching it. The
			/// next ad is loaded at once and the request starts at the value GetValidTo returns for
			/// the ad-hoc and trial features, or now when it returns null; Buy_Click set
			/// m_BuyProductID to license_adhoc before showing the ad.
			/// </summary>
			public override void OnAdClosed() {
				m_Activity.LoadInterestialAd();
				var validFrom = m_Activity.m_Licenses.GetValidTo(new string[] { "license_adhoc", "license_trial" }, true) ?? DateTime.Now;
				m_Activity.BuyRequest(validFrom);
			}

			public void OnRewarded(IRewardItem reward) {
				m_Rewarded = true;
			}

			/// <summary>
			/// Reloads first so a later request has an ad ready; the flag is reset after use so a
			/// later close without a reward grants nothing.
			/// </summary>
			public void OnRewardedVideoAdClosed() {
				m_Activity.LoadRewardedVideoAd();
				if (m_Rewarded) {
					var validFrom = m_Activity.m_Licenses.GetValidTo(new string[] { "license_adhoc", "license_trial" }, true) ?? DateTime.Now;
					m_Activity.BuyRequest(validFrom);
					m_Rewarded = false;
				}
				m_Activity.UpdateAdHocOrTrial();
			}

			public void OnRewardedVideoAdFailedToLoad(int errorCode) {
				m_Activity.m_RewardedVideoIsLoading = false;
				if (m_RetryCounter2 < 5) {
					m_RetryCounter2++;
					m_Activity.LoadRewardedVideoAd();
				}
				m_Activity.UpdateAdHocOrTrial();
			}

			public void OnRewardedVideoAdLeftApplication() {
			}

			public void OnRewardedVideoAdLoaded() {
				m_Activity.m_RewardedVideoIsLoading = false;
				m_Activity.UpdateAdHocOrTrial();
			}

			/// <summary>
			/// Clears any reward left from an earlier showing.
			/// </summary>
			public void OnRewardedVideoAdOpened() {
				m_Rewarded = false;
			}

			public void OnRewardedVideoCompleted() {
			}

			public void OnRewardedVideoStarted() {
			}
		}
		#endregion
		
		#region Static

		#endregion

		#region Construct

		#endregion

		#region Overrides

		/// <summary>
		/// Views must be bound before UpdateControls and UpdateAdHocOrTrial touch them. The ad
		/// objects must exist before ResetToUnavailable redraws the day panel with real load
		/// states. Billing connects last so its callbacks find everything set up.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);

			ActionBar.SetDisplayHomeAsUpEnabled(true);
			SetContentView(Resource.Layout.Buy);

			this.lblStatus = FindViewById<TextView>(Resource.Id.lblStatus);
			// Stays until billing connects; Billing_OnError replaces the text and
			// LoadProductsAndPurchases hides it.
			this.lblStatus.SetText(Resource.String.status_gp_not_available);

			this.pnlContentFull = FindViewById(Resource.Id.pnlContentFull);
			this.pnlLicenseFullBuy = FindViewById(Resource.Id.pnlLicenseFullBuy);
			this.btnLicenseFullBuy = FindViewById<Button>(Resource.Id.btnLicenseFullBuy);
			this.btnLicenseFullBuy.Click += Buy_Click;
			this.lblLicenseFullPrice = FindViewById<TextView>(Resource.Id.lblLicenseFullPrice);
			this.lblLicenseFullOk = FindViewById<TextView>(Resource.Id.lblLicenseFullOk);

			this.pnlContentYear = FindViewById(Resource.Id.pnlContentYear);
			this.btnLicenseYearBuy = FindViewById<Button>(Resource.Id.btnLicenseYearBuy);
			this.btnLicenseYearBuy.Click += Buy_Click;
			this.lblLicenseYearPrice = FindViewById<TextView>(Resource.Id.lblLicenseYearPrice);
			this.lblLicenseYearOk = FindViewById<TextView>(Resource.Id.lblLicenseYearOk);
			this.lblLicenseYearPreparing = FindViewById<TextView>(Resource.Id.lblLicenseYearPreparing);

			this.pnlContentWeek = FindViewById(Resource.Id.pnlContentWeek);
			this.btnLicenseWeekBuy = FindViewById<Button>(Resource.Id.btnLicenseWeekBuy);
			this.btnLicenseWeekBuy.Click += Buy_Click;
			this.lblLicenseWeekPrice = FindViewById<TextView>(Resource.Id.lblLicenseWeekPrice);
			this.lblLicenseWeekOk = FindViewById<TextView>(Resource.Id.lblLicenseWeekOk);
			this.lblLicenseWeekPreparing = FindViewById<TextView>(Resource.Id.lblLicenseWeekPreparing);

			this.pnlLicenseDay = FindViewById(Resource.Id.pnlLicenseDay);
			this.pnlContentDay = FindViewById(Resource.Id.pnlContentDay);
			this.btnLicenseDayRequest = FindViewById<Button>(Resource.Id.btnLicenseDayRequest);
			this.btnLicenseDayRequest.Click += Buy_Click;
			this.lblLicenseDayPrice = FindViewById<TextView>(Resource.Id.lblLicenseDayPrice);
			this.lblLicenseDayOk = FindViewById<TextView>(Resource.Id.lblLicenseDayOk);
			this.lblLicenseDayPreparing = FindViewById<TextView>(Resource.Id.lblLicenseDayPreparing);

			this.pnlLicenseTrial = FindViewById(Resource.Id.pnlLicenseTrial);
			this.pnlContentTrial = FindViewById(Resource.Id.pnlContentTrial);
			this.btnLicenseTrialRequest = FindViewById<Button>(Resource.Id.btnLicenseTrialRequest);
			this.btnLicenseTrialRequest.Click += Buy_Click;
			this.lblLicenseTrialPrice = FindViewById<TextView>(Resource.Id.lblLicenseTrialPrice);
			this.lblLicenseTrialOk = FindViewById<TextView>(Resource.Id.lblLicenseTrialOk);

			this.lblPrivacyPolicy = FindViewById<TextView>(Resource.Id.lblPrivacyPolicy);
			// Makes links in the privacy-policy text tappable.
			this.lblPrivacyPolicy.MovementMethod = LinkMovementMethod.Instance;

			UpdateControls();
			// Both ads are still null here; the null checks in UpdateAdHocOrTrial treat them as
			// neither loaded nor loading.
			UpdateAdHocOrTrial();

			// One listener serves both ads, so the retry counters and the reward flag live in a
			// single object per activity.
			var buyAdListener = new BuyAdListener(this);

			if (!m_IsMobileAdsInitialized) {
				MobileAds.Initialize(this, m_AdMobID);
				m_IsMobileAdsInitialized = true;
			}

			m_RewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(this);
			m_RewardedVideoAd.RewardedVideoAdListener = buyAdListener;
			LoadRewardedVideoAd();

			m_InterstitialAd = new InterstitialAd(this);
			m_InterstitialAd.AdUnitId = m_License_1day_interstitial;
			m_InterstitialAd.AdListener = buyAdListener;
			LoadInterestialAd();

			// Full, year and week show unavailable with no buy button until the inventory arrives.
			ResetToUnavailable();
			
			var key   = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
			this.m_Billing = new InAppBillingServiceConnection(this, key);
			this.m_Billing.OnConnected += Billing_OnConnected;
			this.m_Billing.OnInAppBillingError += Billing_OnError;
			// Connecting completes later; product loading starts from Billing_OnConnected.
			this.m_Billing.Connect();
		}

		/// <summary>
		/// On screens narrower or lower than 720 px, each product panel gets a fixed width of 264
		/// sp times a factor halfway between the width ratio and 1. For a 540-px-wide screen the
		/// ratio 0.75 becomes 0.875, so panels are 264 sp × 0.875 in pixels. When only the height
		/// is under 720, the factor stays 1 and panels are 264 sp.
		/// </summary>
		protected override void UpdateControls() {
			base.UpdateControls();
			var displaySize = new Rect();
			WindowManager.DefaultDisplay.GetRectSize(displaySize);
			if (displaySize.Width() < 720 || displaySize.Height() < 720) {
				var metrics = this.Resources.DisplayMetrics;
				var factor = displaySize.Width() < 720 ? displaySize.Width() / 720f : 1;
				if (factor != 1) factor += ((1f - factor) / 2f);
				var width = (int)(TypedValue.ApplyDimension(global::Android.Util.ComplexUnitType.Sp, 264f, metrics) * factor);
				if (this.pnlContentFull != null) this.pnlContentFull.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
				if (this.pnlContentYear != null) this.pnlContentYear.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
				if (this.pnlContentWeek != null) this.pnlContentWeek.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
				if (this.pnlContentDay != null) this.pnlContentDay.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
				if (this.pnlContentTrial != null) this.pnlContentTrial.LayoutParameters = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
			}
		}

		/// <summary>
		/// Billing-not-supported shows the localized text; any other error shows the message passed
		/// by the library.
		/// </summary>
		void Billing_OnError(InAppBillingErrorType error, string message) {
			this.lblStatus.Visibility = ViewStates.Visible;
			if (error == InAppBillingErrorType.BillingNotSupported) this.lblStatus.SetText(Resource.String.status_gp_not_available);
			else lblStatus.Text = message;
		}

		/// <summary>
		/// Attaches the purchase result handlers, then loads prices and owned purchases.
		/// </summary>
		void Billing_OnConnected() {
			this.m_Billing.BillingHandler.OnProductPurchased += Billing_OnProductPurchased;
			this.m_Billing.BillingHandler.OnProductPurchasedError += BillingHandler_OnProductPurchasedError;
			this.m_Billing.BillingHandler.OnUserCanceled += BillingHandler_OnUserCanceled;
			LoadProductsAndPurchases();
		}

		/// <summary>
		/// The rewarded video is destroyed before the base cleanup runs.
		/// </summary>
		protected override void OnDestroy() {
			if (this.m_Billing != null && this.m_Billing.Connected) this.m_Billing.Disconnect();
			if (this.m_RewardedVideoAd != null) m_RewardedVideoAd.Destroy(this);
			base.OnDestroy();
		}

		private void LoadInterestialAd() {
			this.m_InterstitialAd.LoadAd(new AdRequest.Builder().Build());
		}

		/// <summary>
		/// Marked as loading before the request, so UpdateAdHocOrTrial shows the loading state
		/// until the listener clears the flag.
		/// </summary>
		private void LoadRewardedVideoAd() {
			this.m_RewardedVideoIsLoading = true;
			this.m_RewardedVideoAd.LoadAd(m_License_1day_reward, new AdRequest.Builder().Build());
		}

		/// <summary>
		/// The rewarded video is paused and resumed with the activity.
		/// </summary>
		protected override void OnResume() {
			if (this.m_RewardedVideoAd != null) this.m_RewardedVideoAd.Resume(this);
			base.OnResume();
		}

		protected override void OnPause() {
			if (this.m_RewardedVideoAd != null) this.m_RewardedVideoAd.Pause(this);
			base.OnPause();
		}

		/// <summary>
		/// Decides what the day and trial panels show. The trial panel replaces the day panel only
		/// while a trial is being issued, or when no ad is loaded or loading and no valid ad-hoc
		/// license exists. For example, after both ads fail all retries with no license, the last
		/// branch offers the free trial.
		/// </summary>
		private void UpdateAdHocOrTrial() {
			var ad_hoc = this.m_Licenses.Current != null && this.m_Licenses.Current.IsValid && this.m_Licenses.HasFeature("license_adhoc");
			var ad_trial = this.m_Licenses.Current != null && this.m_Licenses.Current.IsValid && this.m_Licenses.HasFeature("license_trial");
			// The same end date, from the ad-hoc and trial features together, appears on both the
			// day and trial labels.
			var validTo = this.m_Licenses.GetValidTo(new string[] { "license_adhoc", "license_trial" }, true);
			var ad_isloaded = (this.m_InterstitialAd != null && this.m_InterstitialAd.IsLoaded) ||
				(this.m_RewardedVideoAd != null && this.m_RewardedVideoAd.IsLoaded);
			// Loading counts only when neither ad is loaded, so one ready ad wins over another
			// still loading.
			var ad_isloading = !ad_isloaded && ((this.m_InterstitialAd != null && this.m_InterstitialAd.IsLoading) ||
				(this.m_RewardedVideoAd != null && this.m_RewardedVideoIsLoading));
			if (ad_hoc || ad_trial) {
				this.lblLicenseDayOk.Visibility = this.lblLicenseTrialOk.Visibility = validTo.HasValue ? ViewStates.Visible : ViewStates.Gone;
				if (validTo.HasValue) {
					this.lblLicenseDayOk.Text = string.Format(this.GetString(Resource.String.license_day_info), validTo.Value.ToShortDateString());
					this.lblLicenseTrialOk.Text = string.Format(this.GetString(Resource.String.license_trial_info), validTo.Value.ToShortDateString());
				}
				this.btnLicenseDayRequest.SetText(Resource.String.btn_renew);
				this.btnLicenseTrialRequest.SetText(Resource.String.btn_renew);
			} else {
				this.lblLicenseDayOk.Visibility = ViewStates.Gone;
				this.btnLicenseDayRequest.SetText(Resource.String.btn_request);
				this.lblLicenseTrialOk.Visibility = ViewStates.Gone;
				this.btnLicenseTrialRequest.SetText(Resource.String.btn_request);
			}
			var show_trial = false;
			// m_LicenseIsIssuing is tested first, so m_BuyProductID, null before any click, is
			// read only while a request is pending.
			if (this.m_LicenseIsIssuing && m_BuyProductID.EndsWith("_trial")) {
				this.lblLicenseTrialPrice.SetText(Resource.String.license_preparing);
				this.btnLicenseTrialRequest.Visibility = ViewStates.Gone;
				show_trial = true;
			}
			else if (this.m_LicenseIsIssuing && m_BuyProductID.EndsWith("_adhoc")) {
				this.lblLicenseDayPrice.SetText(Resource.String.license_preparing);
				this.btnLicenseDayRequest.Visibility = ViewStates.Gone;
			}
			else if (ad_isloaded || (!ad_isloading && ad_hoc)) {
				this.lblLicenseDayPrice.SetText(Resource.String.free_of_charge);
				this.btnLicenseDayRequest.Visibility = ViewStates.Visible;
			}
			else if (ad_isloading) {
				this.lblLicenseDayPrice.SetText(Resource.String.license_loading);
				this.btnLicenseDayRequest.Visibility = ViewStates.Gone;
			} else {
				this.lblLicenseDayPrice.SetText(Resource.String.license_unavailable);
				this.btnLicenseDayRequest.Visibility = ViewStates.Gone;
				this.lblLicenseTrialPrice.SetText(Resource.String.free_of_charge);
				this.btnLicenseTrialRequest.Visibility = ViewStates.Visible;
				show_trial = true;
			}
			this.pnlLicenseDay.Visibility = show_trial ? ViewStates.Gone : ViewStates.Visible;
			this.pnlLicenseTrial.Visibility = show_trial ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Looks the full, year and week views up again, marks them unavailable with no buy button
		/// and redraws the day and trial panels. It is used before billing answers and when the
		/// inventory query throws.
		/// </summary>
		private void ResetToUnavailable() {
			this.pnlLicenseFullBuy = FindViewById(Resource.Id.pnlLicenseFullBuy);
			this.btnLicenseFullBuy = FindViewById<Button>(Resource.Id.btnLicenseFullBuy);
			this.lblLicenseFullPrice = FindViewById<TextView>(Resource.Id.lblLicenseFullPrice);
			this.lblLicenseFullOk = FindViewById<TextView>(Resource.Id.lblLicenseFullOk);
			this.btnLicenseFullBuy.Visibility = ViewStates.Gone;
			this.lblLicenseFullPrice.SetText(Resource.String.license_unavailable);
			this.lblLicenseFullOk.Visibility = ViewStates.Gone;

			this.btnLicenseYearBuy = FindViewById<Button>(Resource.Id.btnLicenseYearBuy);
			this.lblLicenseYearPrice = FindViewById<TextView>(Resource.Id.lblLicenseYearPrice);
			this.lblLicenseYearOk = FindViewById<TextView>(Resource.Id.lblLicenseYearOk);
			this.btnLicenseYearBuy.Visibility = ViewStates.Gone;
			this.lblLicenseYearPrice.SetText(Resource.String.license_unavailable);
			this.lblLicenseYearOk.Visibility = ViewStates.Gone;
			this.lblLicenseYearPreparing.Visibility = ViewStates.Gone;

			this.btnLicenseWeekBuy = FindViewById<Button>(Resource.Id.btnLicenseWeekBuy);
			this.lblLicenseWeekPrice = FindViewById<TextView>(Resource.Id.lblLicenseWeekPrice);
			this.lblLicenseWeekOk = FindViewById<TextView>(Resource.Id.lblLicenseWeekOk);
			this.btnLicenseWeekBuy.Visibility = ViewStates.Gone;
			this.lblLicenseWeekPrice.SetText(Resource.String.license_unavailable);
			this.lblLicenseWeekOk.Visibility = ViewStates.Gone;
			this.lblLicenseWeekPreparing.Visibility = ViewStates.Gone;

			this.UpdateAdHocOrTrial();
		}

		/// <summary>
		/// Redraws the full, year and week panels from m_Licenses and the cached inventory. A
		/// pending week, year or full request only switches its own panel to preparing and returns,
		/// leaving the other panels as they are. With no cached products nothing more changes.
		/// </summary>
		private void UpdateByProductsAndPurchases() {
			this.UpdateAdHocOrTrial();
			if (this.m_LicenseIsIssuing && this.m_BuyProductID.Contains("_week")) {
				this.lblLicenseWeekPrice.SetText(Resource.String.license_preparing);
				this.btnLicenseWeekBuy.Visibility = ViewStates.Gone;
				return;
			}
			if (this.m_LicenseIsIssuing && this.m_BuyProductID.Contains("_year")) {
				this.lblLicenseYearPrice.SetText(Resource.String.license_preparing);
				this.btnLicenseYearBuy.Visibility = ViewStates.Gone;
				return;
			}
			if (this.m_LicenseIsIssuing && this.m_BuyProductID.EndsWith("_full")) {
				this.lblLicenseFullPrice.SetText(Resource.String.license_preparing);
				this.btnLicenseFullBuy.Visibility = ViewStates.Gone;
				return;
			}
			if (this.m_AvailableProducts == null || this.m_AvailableProducts.Count == 0) return;

			var license_valid_to = (DateTime?)null;
			var has_full = false;
			var has_year = false;
			var has_week = false;
			// Only licenses valid now or starting later count. A full license ends the scan, and
			// for year and week licenses the latest ValidTo is kept. For example, licenses ending
			// on day 10 and day 40 give day 40, and one with no ValidTo leaves an earlier found
			// date in place.
			foreach (var item in this.m_Licenses.List) {
				if (!item.IsValid && !item.IsFuture) continue;
				if (item.Products.PowerSIGNAL.Features.Has("license_full")) { has_full = true; break; }
				if (item.Products.PowerSIGNAL.Features.Has("license_year*")) {
					has_year = true;
					if (license_valid_to.HasValue && (!item.ValidTo.HasValue || item.ValidTo <= license_valid_to)) continue;
					license_valid_to = item.ValidTo;
				}
				else if (item.Products.PowerSIGNAL.Features.Has("license_week*")) {
					has_week = true;
					if (license_valid_to.HasValue && (!item.ValidTo.HasValue || item.ValidTo <= license_valid_to)) continue;
					license_valid_to = item.ValidTo;
				}
			}

			var has_loaded_full = false;
			var has_loaded_year = false;
			var has_loaded_week = false;
			try {
				foreach (var item in m_AvailableProducts) {
					// Each matched product id shows its button and its store price; unmatched ids
					// leave panels untouched.
					switch (item.ProductId) {
						case "license_full":
							this.pnlLicenseFullBuy.Visibility = has_full ? ViewStates.Gone : ViewStates.Visible;
							this.btnLicenseFullBuy.Visibility = ViewStates.Visible;
							this.lblLicenseFullPrice.Text = item.Price;
							this.lblLicenseFullOk.Visibility = has_full ? ViewStates.Visible : ViewStates.Gone;
							has_loaded_full = true;
							break;
						case "license_year":
						case "license_year_consume":
							this.btnLicenseYearBuy.Visibility = ViewStates.Visible;
							// With a full license the time-limited buttons remain visible but
							// disabled.
							this.btnLicenseYearBuy.Enabled = !has_full;
							// Any year or week license turns both buttons into renew, and both
							// panels show the same end date.
							this.btnLicenseYearBuy.SetText(has_year || has_week ? Resource.String.btn_renew : Resource.String.btn_buy);
							this.lblLicenseYearPrice.Text = item.Price;
							this.lblLicenseYearOk.Visibility = license_valid_to.HasValue ? ViewStates.Visible : ViewStates.Gone;
							if (license_valid_to.HasValue) this.lblLicenseYearOk.Text = string.Format(this.GetString(Resource.String.license_year_info), license_valid_to.Value.ToShortDateString());
							has_loaded_year = true;
							break;
						case "license_week":
						case "license_week_consume":
							this.btnLicenseWeekBuy.Visibility = ViewStates.Visible;
							this.btnLicenseWeekBuy.Enabled = !has_full;
							this.btnLicenseWeekBuy.SetText(has_year || has_week ? Resource.String.btn_renew : Resource.String.btn_buy);
							this.lblLicenseWeekPrice.Text = item.Price;
							this.lblLicenseWeekOk.Visibility = license_valid_to.HasValue ? ViewStates.Visible : ViewStates.Gone;
							if (license_valid_to.HasValue) this.lblLicenseWeekOk.Text = string.Format(this.GetString(Resource.String.license_week_info), license_valid_to.Value.ToShortDateString());
							has_loaded_week = true;
							break;
					}
				}
			}
			finally {
				// Runs even if a view update throws, so a product missing from the inventory shows
				// unavailable rather than the loading text.
				if (!has_loaded_full) lblLicenseFullPrice.SetText(Resource.String.license_unavailable);
				if (!has_loaded_year) lblLicenseYearPrice.SetText(Resource.String.license_unavailable);
				if (!has_loaded_week) lblLicenseWeekPrice.SetText(Resource.String.license_unavailable);
			}
		}

		/// <summary>
		/// Shows loading prices and fetches the inventory unless three products are cached. It then
		/// consumes every _consume purchase so it can be bought again, and collects purchases with
		/// no matching license. Those licenses are sent only after the accounts permission and, on
		/// Android O and later with no account, the account chooser; both paths use request code 2.
		/// </summary>
		private async void LoadProductsAndPurchases() {
			this.lblStatus.Visibility = ViewStates.Gone;
			try {
				this.lblLicenseFullPrice.SetText(Resource.String.license_loading);
				this.lblLicenseYearPrice.SetText(Resource.String.license_loading);
				this.lblLicenseWeekPrice.SetText(Resource.String.license_loading);
				if (this.m_AvailableProducts == null || this.m_AvailableProducts.Count != 3) {
					this.m_AvailableProducts = await this.m_Billing.BillingHandler.QueryInventoryAsync(new List<string>(new string[]{ "license_full", "license_year_consume", "license_week_consume" }), "inapp");
				}
			}
			catch { ResetToUnavailable(); }
			finally { UpdateByProductsAndPurchases(); }

			this.m_MissingLicenses = new List<Purchase>();
			var purchases = this.m_Billing.BillingHandler.GetPurchases("inapp");
			foreach (var item in purchases) {
				// A consumed purchase is still checked against m_Licenses, so its license can be
				// requested afterwards.
				if (item.ProductId.EndsWith("_consume")) this.m_Billing.BillingHandler.ConsumePurchase(item);
				if (!this.m_Licenses.ExistsLicense(item)) this.m_MissingLicenses.Add(item);
			}
			if (this.m_MissingLicenses.Count <= 0) return;

			// When AskForPermissions returns false this path stops; OnRequestPermissionsResult
			// with code 2 continues it.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.M && !this.AskForPermissions(Android.Manifest.Permission.GetAccounts, 2)) return;
			var account_count = this.LoadAccounts();
			// Below Android O no chooser is started, and licenses are requested with an empty
			// account list.
			if (account_count == 0) {
				if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
					var intent = AccountManager.NewChooseAccountIntent(null, null, new string[] { "com.google" }, null, null, null, null);
					this.StartActivityForResult(intent, 2);
					return;
				}
			}
			this.EnsureMissingLicenses(this.m_MissingLicenses);
			this.UpdateByProductsAndPurchases();
		}

		/// <summary>
		/// Reloads accounts, then sends one license request per purchase. A failure for one
		/// purchase is swallowed so the rest are still sent, and null input sends nothing.
		/// </summary>
		private void EnsureMissingLicenses(IEnumerable<Purchase> missingLicenses) {
			this.LoadAccounts();
			if (missingLicenses == null) return;
			foreach (var item in missingLicenses) {
				try {
					this.m_Licenses.SendLicenseRequest(item, null, this.m_Accounts);
				} catch {}
			}
		}

		/// <summary>
		/// On Android O and later, codes 1 and 2 come back from the account chooser. If it was
		/// cancelled or still no account exists, the pending request is dropped with a toast and
		/// the matching panels are redrawn. Otherwise code 1 resumes the buy with the stored
		/// product, type and payload, and code 2 sends the missing licenses.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
			base.OnActivityResult(requestCode, resultCode, data);
			if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
				if (requestCode == 1 || requestCode == 2) {
					var account_count = this.LoadAccounts();
					if (account_count == 0 || resultCode == Result.Canceled) {
						this.m_LicenseIsIssuing = false;
						Toast.MakeText(this, Resource.String.buy_permission_accounts, ToastLength.Long).Show();
						if (this.m_BuyProductID != null && (this.m_BuyProductID.EndsWith("_trial") || this.m_BuyProductID.EndsWith("_adhoc"))) this.UpdateAdHocOrTrial();
						else this.UpdateByProductsAndPurchases();
						return;
					}
				}
				if (requestCode == 1 && resultCode == Result.Ok) BuyProduct(this.m_BuyProductID, this.m_BuyItemType, this.m_BuyPayload);
				else if (requestCode == 2) {
					this.EnsureMissingLicenses(this.m_MissingLicenses);
					this.UpdateByProductsAndPurchases();
				}
			}
			// Every result is also handed to the billing handler, so results of the store's
			// purchase flow reach it.
			if (this.m_Billing?.BillingHandler != null) this.m_Billing.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
		}
		#endregion
		
		#region Event handling

		/// <summary>
		/// Consumes _consume purchases so they can be bought again, then requests the license with
		/// the signed purchase data. An error is shown in a dialog; either way the issuing flag is
		/// cleared and products and purchases are reloaded, which redraws the panels.
		/// </summary>
		private void Billing_OnProductPurchased(int response, Purchase purchase, String purchaseData, String purchaseSignature) {
			try {
				if (purchase.ProductId.EndsWith("_consume")) this.m_Billing.BillingHandler.ConsumePurchase(purchase);
				this.m_Licenses.SendLicenseRequest(purchase, purchaseData, this.m_Accounts);
			}
			catch (Exception exc) {
				var builder = new AlertDialog.Builder(this).SetTitle(Resource.String.error_occured).SetMessage(exc.Message).SetIcon(Android.Resource.Drawable.IcDialogInfo);
				builder.SetNeutralButton("OK", delegate(Object sender, DialogClickEventArgs e) {});
				var alert = builder.Create();
				alert.Show();
			}
			finally {
				this.m_LicenseIsIssuing = false;
				this.LoadProductsAndPurchases();
			}
		}

		/// <summary>
		/// A failed or cancelled purchase only ends the preparing state and redraws.
		/// </summary>
		void BillingHandler_OnProductPurchasedError(int responseCode, string sku) {
			this.m_LicenseIsIssuing = false;
			this.UpdateByProductsAndPurchases();
		}

		void BillingHandler_OnUserCanceled() {
			this.m_LicenseIsIssuing = false;
			this.UpdateByProductsAndPurchases();
		}

		/// <summary>
		/// Trial and ad-hoc requests have no item type and never reach the store. A purchase with a
		/// random order id prefixed TRIAL- or ADHOC-, which also serves as its token, is sent to
		/// m_Licenses on a background thread. Dialogs and the panel refresh are posted to the UI
		/// thread, and any other product starts the store purchase.
		/// </summary>
		private void BuyProduct(string productId, string type, string payload) {
			if (productId.EndsWith("_trial") && type == null) {
				Task.Run(() => {
					try {
						var purchase = new Purchase() { OrderId = "TRIAL-" + Guid.NewGuid().ToString("D"), ProductId = productId, DeveloperPayload = payload };
						purchase.PurchaseToken = purchase.OrderId;
						this.m_Licenses.SendLicenseRequest(purchase, null, this.m_Accounts);
					} catch (Exception) {
						var message = GetString(Resource.String.license_trial_unavailable);
						this.RunOnUiThread(() => {
							var builder = new AlertDialog.Builder(this).SetTitle(Resource.String.error_occured).SetMessage(message).SetIcon(Android.Resource.Drawable.IcDialogInfo);
							builder.SetNeutralButton("OK", delegate(Object sender, DialogClickEventArgs e) {});
							var alert = builder.Create();
							alert.Show();
						});
					} finally {
						// Cleared in finally, so the preparing state ends on success and on
						// failure.
						this.m_LicenseIsIssuing = false;
						this.RunOnUiThread(() => {
							this.UpdateAdHocOrTrial();
						});
					}
				});
			} else if (productId.EndsWith("_adhoc") && type == null) {
				Task.Run(() => {
					try {
						var purchase = new Purchase() { OrderId = "ADHOC-" + Guid.NewGuid().ToString("D"), ProductId = productId, DeveloperPayload = payload };
						purchase.PurchaseToken = purchase.OrderId;
						this.m_Licenses.SendLicenseRequest(purchase, null, this.m_Accounts);
					} catch (Exception) {
						var message = GetString(Resource.String.license_day_unavailable);
						this.RunOnUiThread(() => {
							var builder = new AlertDialog.Builder(this).SetTitle(Resource.String.error_occured).SetMessage(message).SetIcon(Android.Resource.Drawable.IcDialogInfo);
							builder.SetNeutralButton("OK", delegate(Object sender, DialogClickEventArgs e) {});
							var alert = builder.Create();
							alert.Show();
						});
					} finally {
						this.m_LicenseIsIssuing = false;
						this.RunOnUiThread(() => {
							this.UpdateAdHocOrTrial();
						});
					}
				});
			} else {
				this.m_Billing.BillingHandler.BuyProduct(productId, type, payload);
			}
		}

		/// <summary>
		/// The payload is a new GUID, '|', the Android id or empty, '|', and validFrom as
		/// yyyy-MM-ddTHH:mm:sszzz, where zzz is the offset such as +02:00. The flag is set and
		/// panels redrawn before the permission step, so preparing shows while a dialog or chooser
		/// is open. The buy then runs after the accounts check with request code 1.
		/// </summary>
		private void BuyRequest(DateTime validFrom) {
			var deviceId = Settings.Secure.GetString(this.ContentResolver, Settings.Secure.AndroidId);
			var sb = new StringBuilder();
			sb.Append(Guid.NewGuid().ToString("D"));
			sb.Append('|').Append(deviceId ?? string.Empty);
			sb.Append('|').Append(validFrom.ToString("yyyy-MM-ddTHH:mm:sszzz"));
			this.m_BuyPayload = sb.ToString();
			this.m_LicenseIsIssuing = true;
			if (this.m_BuyProductID.EndsWith("_trial") || this.m_BuyProductID.EndsWith("_adhoc")) this.UpdateAdHocOrTrial();
			else this.UpdateByProductsAndPurchases();
			this.RunOnUiThread(() => {
				if (Build.VERSION.SdkInt >= BuildVersionCodes.M && !this.AskForPermissions(Android.Manifest.Permission.GetAccounts, 1)) return;
				var account_count = this.LoadAccounts();
				if (account_count == 0) {
					if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
						var intent = AccountManager.NewChooseAccountIntent(null, null, new string[] { "com.google" }, null, null, null, null);
						this.StartActivityForResult(intent, 1);
						return;
					}
				}
				this.BuyProduct(this.m_BuyProductID, this.m_BuyItemType, this.m_BuyPayload);
			});
		}

		/// <summary>
		/// Maps the pressed button to a product and item type. A trial starts where the current
		/// ad-hoc or trial validity ends, and store products start now unless extended below. The
		/// day button never buys directly; it shows a ready ad and BuyAdListener issues the request
		/// when the ad closes.
		/// </summary>
		private void Buy_Click(Object sender, EventArgs e) {
			var validFrom = DateTime.Now;
			if (sender == btnLicenseTrialRequest) {
				this.m_BuyProductID = "license_trial";
				this.m_BuyItemType = null;
				validFrom = this.m_Licenses.GetValidTo(new string[] { "license_adhoc", "license_trial" }, true) ?? DateTime.Now;
			}
			else if (sender == btnLicenseDayRequest) {
				this.m_BuyProductID = "license_adhoc";
				this.m_BuyItemType = null;
				// The rewarded video is preferred; the interstitial is shown only when no video is
				// ready.
				if (this.m_RewardedVideoAd != null && this.m_RewardedVideoAd.IsLoaded) this.m_RewardedVideoAd.Show();
				else if (this.m_InterstitialAd != null && this.m_InterstitialAd.IsLoaded) this.m_InterstitialAd.Show();
				else {
					// With no ad ready, loading restarts only for ads not already loading, and the
					// day panel and a toast report it.
					if (this.m_RewardedVideoAd == null || !this.m_RewardedVideoIsLoading) this.LoadRewardedVideoAd();
					if (this.m_InterstitialAd == null || !this.m_InterstitialAd.IsLoading) this.LoadInterestialAd();
					this.UpdateAdHocOrTrial();
					Toast.MakeText(this, Resource.String.license_day_unavailable, ToastLength.Long).Show();
				}
				return;
			}
			else if (sender == btnLicenseWeekBuy) {
				this.m_BuyProductID = "license_week_consume";
				this.m_BuyItemType = "inapp";
			}
			else if (sender == btnLicenseYearBuy) {
				this.m_BuyProductID = "license_year_consume";
				this.m_BuyItemType = "inapp";
			}
			else {
				this.m_BuyProductID = "license_full";
				this.m_BuyItemType = "inapp";
			}
			// Before buying a consumable again, any owned copy is consumed. validFrom is then
			// moved past the end of each current or future year or week license. For example,
			// starting now with licenses ending day 10 and day 20, it becomes day 11 then day 21;
			// if the day-20 license comes first, day 21 is already past day 10 and stays.
			if (this.m_BuyProductID.EndsWith("_consume")) {
				var purchases = this.m_Billing.BillingHandler.GetPurchases(this.m_BuyItemType);
				foreach (var item in purchases) {
					if (string.Compare(item.ProductId, this.m_BuyProductID, true) != 0) continue;
					this.m_Billing.BillingHandler.ConsumePurchase(item);
				}
				foreach (var item in this.m_Licenses.List) {
					if (!item.IsValid && !item.IsFuture) continue;
					if (!item.Products.PowerSIGNAL.Features.HasAny(new string[] { "license_year*", "license_week*" })) continue;
					if (item.ValidTo == null || validFrom > item.ValidTo) continue;
					validFrom = item.ValidTo.Value.AddDays(1d);
				}
			}
			this.BuyRequest(validFrom);
		}

		/// <summary>
		/// Empty arrays mean the permission dialog was interrupted and count as a refusal. Code 1
		/// continues a buy and code 2 sends missing licenses. Each first goes through the same
		/// no-account chooser step as the original path.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnumAttribute] Permission[] grantResults) {
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
			if (permissions.Length == 0 || grantResults.Length == 0) {
				if (requestCode == 1 || requestCode == 2) {
					Toast.MakeText(this, Resource.String.buy_permission_accounts, ToastLength.Long).Show();
				}
				return;
			}
			if (requestCode == 1) {
				if (this.CheckSelfPermission(Android.Manifest.Permission.GetAccounts) == Permission.Granted) {
					var account_count = this.LoadAccounts();
					if (account_count == 0) {
						if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
							var intent = AccountManager.NewChooseAccountIntent(null, null, new string[] { "com.google" }, null, null, null, null);
							this.StartActivityForResult(intent, requestCode);
							return;
						}
					}
					this.BuyProduct(this.m_BuyProductID, this.m_BuyItemType, this.m_BuyPayload);
				} else {
					Toast.MakeText(this, Resource.String.buy_permission_accounts, ToastLength.Long).Show();
				}
				return;
			}
			if (requestCode == 2) {
				if (this.CheckSelfPermission(Android.Manifest.Permission.GetAccounts) == Permission.Granted) {
					var account_count = this.LoadAccounts();
					if (account_count == 0) {
						if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
							var intent = AccountManager.NewChooseAccountIntent(null, null, new string[] { "com.google" }, null, null, null, null);
							this.StartActivityForResult(intent, requestCode);
							return;
						}
					}
					this.EnsureMissingLicenses(this.m_MissingLicenses);
					this.UpdateByProductsAndPurchases();
				} else {
					Toast.MakeText(this, Resource.String.buy_permission_accounts, ToastLength.Long).Show();
				}
			}
		}

		/// <summary>
		/// Collects Google accounts first, then every account of another type, so no account is
		/// added twice. If reading throws, an earlier list is kept, or an empty one is set when
		/// there was none. An empty result replaces the stored list only when none was stored, and
		/// the stored count is returned.
		/// </summary>
		private int LoadAccounts() {
			var accounts = new List<Account>();
			try {
				var am = AccountManager.Get(this);
				var accounts_special = am.GetAccountsByType("com.google");
				if (accounts_special != null) foreach (var item in accounts_special) if (item != null) accounts.Add(item);
				var accounts_standard = am.GetAccounts();
				if (accounts_standard != null) foreach (var item in accounts_standard) if (item != null && string.Compare(item.Type, "com.google", true) != 0) accounts.Add(item);
			} catch {
				if (this.m_Accounts == null) this.m_Accounts = new Account[0];
			}
			finally {
				if (this.m_Accounts == null || accounts.Count > 0) this.m_Accounts = accounts.ToArray();
			}
			return this.m_Accounts?.Length ?? 0;
		}
		#endregion
	}
}
