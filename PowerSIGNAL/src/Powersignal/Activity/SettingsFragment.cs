/*
 * Shows the settings screen built from the Preferences XML and keeps each summary in step with the
 * stored values. OnCreate caches the preference objects and the orientation value and name lists,
 * then fills the summaries. OnResume and OnPause add and remove the change listener as a pair.
 * Each change refreshes all summaries, then passes orientation or hostname changes on to the
 * activities.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Views;
using System;
using System.Collections.Generic;
using Powerlifter;

using static Powerlifter.Strings;

namespace PowerSIGNAL
{
	public class SettingsFragment : PreferenceFragment, ISharedPreferencesOnSharedPreferenceChangeListener
	{
    /// <summary>
    /// Set only in OnCreate and null before it runs, which OnAttach checks.
    /// </summary>
    private ISharedPreferences m_Preferences;

    private ListPreference pref_orientation;
    private List<string> orientation_values;
    private List<string> orientation_names;

    private Preference pref_vibration;
    private Preference pref_vibration_ms;

    private Preference pref_hostname;

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      AddPreferencesFromResource(Resource.Xml.Preferences);

      pref_orientation = (ListPreference)FindPreference("orientation");
      // Both lists share positions, so a stored value's index in orientation_values picks its
      // display name.
      orientation_values = new List<string>(pref_orientation.GetEntryValues());
      orientation_names = new List<string>(pref_orientation.GetEntries());

      pref_vibration = FindPreference("vibration");
      pref_vibration_ms = FindPreference("vibration_ms");

      pref_hostname = FindPreference("hostname");

      m_Preferences = PreferenceScreen.SharedPreferences;
      UpdateSummaries(m_Preferences);
    }

    public override void OnAttach(Context context)
    {
      base.OnAttach(context);

      if (m_Preferences != null)
      {
        UpdateSummaries(m_Preferences);
      }
    }

    private void UpdateSummaries(ISharedPreferences prefs)
    {
      // Narrow displays, under 720 pixels wide, show the bare value; wider ones wrap it in the
      // longer summary string. For example, a 600-pixel-wide display with no vibration_ms stored
      // gets the summary "80 ms".
      var is_narrow = false;
      var display = Activity?.WindowManager?.DefaultDisplay;
      if (display != null)
      {
        var display_bounds = new Rect();
        display.GetRectSize(display_bounds);
        is_narrow = display_bounds.Width() < 720;
      }

      var orientation_value = prefs.GetString(pref_orientation.Key, "0");
      var orientation_name = orientation_names[orientation_values.IndexOf(orientation_value)];
      pref_orientation.Summary = is_narrow ? orientation_name : string.Format(GetString(Resource.String.pref_summary_orientation), orientation_name);

      var vibration_ms = prefs.GetString(pref_vibration_ms.Key, "80");
      // The duration can be edited only while vibration is on, which is the default.
      pref_vibration_ms.Enabled = prefs.GetBoolean(pref_vibration.Key, true);
      pref_vibration_ms.Summary = is_narrow ? vibration_ms + " ms" : string.Format(GetString(Resource.String.pref_summary_vibration_ms), vibration_ms);

      string hostname = prefs.GetString(pref_hostname.Key, string.Empty);
      // An empty hostname falls back to the machine name, so the summary shows the name actually
      // in use.
      if (hostname.IsEmpty())
      {
        hostname = NetUtils.GetMachineName();
      }
      pref_hostname.Summary = is_narrow ? hostname : string.Format(GetString(Resource.String.pref_summary_hostname), hostname);
    }   

    public override void OnResume()
    {
      base.OnResume();

      // Listens only while resumed; OnPause removes this same registration.
      PreferenceScreen.SharedPreferences.RegisterOnSharedPreferenceChangeListener(this);
    }

    public override void OnPause()
    {
      base.OnPause();

      PreferenceScreen.SharedPreferences.UnregisterOnSharedPreferenceChangeListener(this);
    }

    public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
    {
      // Summaries are refreshed for any key before the key-specific action runs.
      UpdateSummaries(sharedPreferences);

      if (key == "orientation")
      {
        ((BaseActivity)Activity).SetupRotation();
      }
      else if (key == "hostname")
      {
        // Skipped when there is no current main activity.
        MainActivity.Current?.SetupDeviceName();
      }
    }
  }
}
