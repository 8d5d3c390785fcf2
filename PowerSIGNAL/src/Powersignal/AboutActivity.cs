/*
 * Shows the app version and a summary of the user's license on an About screen. OnCreate binds the
 * labels, makes the privacy policy text respond to link taps, then calls UpdateControls.
 * UpdateControls scans every license in m_Licenses.List, keeps the strongest tier found and its
 * latest expiry, and writes that tier's text and color into lblLicenseName. GetResColor picks the
 * color lookup that suits the device's API level.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text.Method;
using Android.Widget;
using Powerlifter.Results;
using System;

namespace PowerSIGNAL {
    [Activity (Label = "@string/app_about", Icon = "@drawable/ic_info_outline_white_48dp", Exported = false, ParentActivity = typeof (MainActivity), ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class AboutActivity:BaseActivity {
        TextView lblAppVersion;
        TextView lblLicenseName;
        TextView lblLicenseInfo;
        TextView lblPrivacyPolicy;
        protected override void OnCreate (Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            // Set up home as up
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            // Set our view from the "About" layout resource
            SetContentView(Resource.Layout.About);
            // Get controls
            lblAppVersion = FindViewById<TextView>(Resource.Id.lblAppVersion);
            // Flags 0 requests only the basic package info; VersionName is the version string
            // shown to the user.
            lblAppVersion.Text = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            lblLicenseName = FindViewById<TextView>(Resource.Id.lblLicenseName);
            lblLicenseInfo = FindViewById<TextView>(Resource.Id.lblLicenseInfo);
            lblPrivacyPolicy = FindViewById<TextView>(Resource.Id.lblPrivacyPolicy);
            // Set up clickable privacy policy text
            lblPrivacyPolicy.MovementMethod = LinkMovementMethod.Instance;
            // Update controls
            UpdateControls();
        }

        /// <summary>
        /// Context.GetColor exists only from API 23 (M), and its int result is wrapped into a
        /// Color; older devices fall back to the deprecated Resources.GetColor.
        /// </summary>
        global::Android.Graphics.Color GetResColor (int resId) {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M) {
                return new global::Android.Graphics.Color(GetColor(resId));
            } else {
#pragma warning disable CS0618 // Type or member is obsolete
                return Resources.GetColor(resId);
#pragma warning restore CS0618 // Type or member is obsolete
            }
        }

        protected override void UpdateControls () {
            base.UpdateControls();
            // Returns without changes while the labels are still unbound, such as on any call made
            // before OnCreate has found them.
            if (lblLicenseName == null || lblLicenseInfo == null) return;
            // With no current license, or an invalid one, the list is not scanned at all, so
            // future-dated licenses are ignored here.
            if (m_Licenses.Current == null || !m_Licenses.Current.IsValid) {
                // Unlicensed
                lblLicenseName.SetText(Resource.String.license_free);
                lblLicenseName.SetTextColor(GetResColor(Resource.Color.weakTextColor));
                lblLicenseInfo.Visibility = Android.Views.ViewStates.Visible;
            } else {
                // Year and week licenses share expireFull, and ad hoc and trial licenses share
                // expireTrial, so a year label can show a date that came from a week license.
                DateTime? expireFull = null;
                DateTime? expireTrial = null;
                bool validFull = false;
                bool validYear = false;
                bool validWeek = false;
                bool validAdHoc = false;
                bool validTrial = false;
                // Check all licenses
                foreach (Powerlifter.Licensing.LicenseFile lic in m_Licenses.List) {
                    // Licenses that are not yet active still count toward the tier and expiry
                    // shown.
                    if (!lic.IsValid && !lic.IsFuture) continue;
                    // Each license falls into the first matching branch only; a full license ends
                    // the scan because no tier ranks above it.
                    if (lic.Products.PowerSIGNAL.Features.Has("license_full")) {
                        validFull = true;
                        break;
                    } else if (lic.Products.PowerSIGNAL.Features.Has("license_year*")) {
                        validYear = true;
                        // Keeps the latest ValidTo. A null stored value is always replaced, so a
                        // later dated license overrides an undated one: null and then a later date
                        // gives that date, while two dates give the later one.
                        if (expireFull == null || (lic.ValidTo != null && lic.ValidTo > expireFull))
                            expireFull = lic.ValidTo;
                    } else if (lic.Products.PowerSIGNAL.Features.Has("license_week*")) {
                        validWeek = true;
                        if (expireFull == null || (lic.ValidTo != null && lic.ValidTo > expireFull))
                            expireFull = lic.ValidTo;
                    } else if (lic.Products.PowerSIGNAL.Features.Has("license_adhoc")) {
                        validAdHoc = true;
                        if (expireTrial == null || (lic.ValidTo != null && lic.ValidTo > expireTrial))
                            expireTrial = lic.ValidTo;
                    } else if (lic.Products.PowerSIGNAL.Features.Has("license_trial")) {
                        validTrial = true;
                        if (expireTrial == null || (lic.ValidTo != null && lic.ValidTo > expireTrial))
                            expireTrial = lic.ValidTo;
                    }
                }
                // Update UI
                if (validFull) {
                    lblLicenseName.SetText(Resource.String.license_full);
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.goodTextColor));
                } else if (validYear) {
                    // "?" appears when no license in this tier group had a ValidTo date.
                    lblLicenseName.Text = string.Format(this.GetString(Resource.String.license_year_info), expireFull?.ToShortDateString() ?? "?");
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.questionableTextColor));
                } else if (validWeek) {
                    lblLicenseName.Text = string.Format(this.GetString(Resource.String.license_week_info), expireFull?.ToShortDateString() ?? "?");
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.questionableTextColor));
                } else if (validAdHoc) {
                    lblLicenseName.Text = string.Format(this.GetString(Resource.String.license_day_info), expireTrial?.ToShortDateString() ?? "?");
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.warningTextColor));
                } else if (validTrial) {
                    lblLicenseName.Text = string.Format(this.GetString(Resource.String.license_trial_info), expireTrial?.ToShortDateString() ?? "?");
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.warningTextColor));
                } else {
                    // Unlicensed
                    lblLicenseName.SetText(Resource.String.license_free);
                    lblLicenseName.SetTextColor(GetResColor(Resource.Color.weakTextColor));
                }
                // The info label is hidden in every branch once a current license is valid, even
                // if the scan ends in the free tier.
                lblLicenseInfo.Visibility = Android.Views.ViewStates.Gone;
                // The customer of the current license is appended on its own line, after the tier
                // text.
                if (m_Licenses.Current?.Customer != null)
                    lblLicenseName.Text += System.Environment.NewLine + m_Licenses.Current.Customer;
            }
        }
    }
}
