/*
 * Opens the settings screen with an up button to MainActivity and hosts SettingsFragment in the
 * settings_root container. Size and orientation changes are handled without recreating the
 * activity.
 */
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;

namespace PowerSIGNAL
{
	[Activity(Label = "@string/app_settings", Icon = "@drawable/ic_settings_white_48dp", ParentActivity = typeof(MainActivity), Exported = false,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class SettingsActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SetContentView(Resource.Layout.Settings);

            // On re-creation the fragment manager restores the existing fragment, so adding one
            // again would stack a duplicate.
            if (savedInstanceState == null)
            {
                var trx = this.FragmentManager.BeginTransaction();
                trx.Add(Resource.Id.settings_root, new SettingsFragment());
                trx.Commit();
            }
        }
    }
}
