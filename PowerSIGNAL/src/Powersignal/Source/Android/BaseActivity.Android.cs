/*
 * Base class for the app's activities. It applies the chosen language and screen orientation when
 * an activity is created, receives a new intent or resumes, and it loads licenses. Orientation is
 * tracked in m_IsLanded. When that flag flips, subclasses refresh through UpdateControls and
 * ReplaceFragments. Fragment rebuilds requested after OnSaveInstanceState are queued and run in
 * OnPostResume, which otherwise rebuilds fragments once per resume.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Powerlifter;
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Content.Res;
using Android.Preferences;
using System.Globalization;
using System.Threading;

namespace PowerSIGNAL
{
  public abstract class BaseActivity : Activity
  {
    #region Static

    /// <summary>
    /// Shared by every activity in the process and set at the end of the first OnCreate. After
    /// that, the language follows the Java default locale and SetupRotation may refresh fragments.
    /// </summary>
    private static Boolean m_Started = false;

    #endregion

    #region Members

    protected Boolean m_Paused;
    protected Boolean m_IsLanded;
    protected LicensesManager m_Licenses;
    protected ISharedPreferences m_Preferences;
    /// <summary>
    /// Set in OnSaveInstanceState and cleared in OnPostResume. While it is set, fragment
    /// replacement is queued in Deferred_Initialization, because Android rejects fragment
    /// transactions after state has been saved.
    /// </summary>
    protected Boolean StateAlreadySaved;
    protected List<EmptyEventHandler> Deferred_Initialization = new List<EmptyEventHandler>();

    #endregion

    #region Constructor

    protected BaseActivity()
    {
      m_Licenses = new LicensesManager(this);
    }

    #endregion

    #region Event overrides

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      this.m_Preferences = PreferenceManager.GetDefaultSharedPreferences(this);
      PreferenceManager.SetDefaultValues(this, Resource.Xml.Preferences, false);

      if (BaseActivity.m_Started)
      {
        // Pokud se jazyk systému změnil, budu aktualizovat
        String lang = Java.Util.Locale.Default.ToString().Replace('_', '-');
        SetupLanguage(lang);
      }
      else
      {
        // The first creation in the process passes null instead of the Java default locale.
        SetupLanguage(null);
      }

      // Runs before m_Started is set, so the first activity in the process never refreshes from
      // here. A later activity starts with m_IsLanded false, so one created in landscape does
      // refresh.
      SetupRotation();
      m_Licenses.LoadLicenses();
      BaseActivity.m_Started = true;
    }

    /// <summary>
    /// Resolves lang, or LanguageHelper's defaults when lang is empty, to supported UI and runtime
    /// cultures. Each of the thread cultures and the Java locale is changed only where its name
    /// differs, ignoring case. For example, UI "cs-CZ" becomes Java locale "cs_CZ".
    /// </summary>
    private void SetupLanguage(String lang)
    {
      String localeUI;
      String localeRuntime;
      if (lang.IsEmpty())
      {
        localeUI = LanguageHelper.GetDefaultLanguage(LanguageSupport.UserInterface);
        localeRuntime = LanguageHelper.GetDefaultLanguage(LanguageSupport.Runtime);
      }
      else
      {
        localeUI = LanguageHelper.ResolveCultureName(lang, LanguageSupport.UserInterface);
        localeRuntime = LanguageHelper.ResolveCultureName(lang, LanguageSupport.Runtime);
      }

      if (String.Compare(Thread.CurrentThread.CurrentCulture.Name, localeRuntime, true) != 0)
      {
        CultureInfo triLocale = CultureInfo.CreateSpecificCulture(localeRuntime);
        Thread.CurrentThread.CurrentCulture = triLocale;
      }
      if (String.Compare(Thread.CurrentThread.CurrentUICulture.Name, localeUI, true) != 0)
      {
        CultureInfo triLocale = CultureInfo.CreateSpecificCulture(localeUI);
        Thread.CurrentThread.CurrentUICulture = triLocale;
      }
      if (String.Compare(Java.Util.Locale.Default.ToString(), localeUI.Replace('-', '_'), true) != 0)
      {

        Java.Util.Locale javaLocale = new Java.Util.Locale(localeUI.Replace('-', '_'));
        Java.Util.Locale.Default = javaLocale;
        this.Resources.Configuration.Locale = javaLocale;
        if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr1)
        {
          this.Resources.Configuration.SetLayoutDirection(javaLocale);
        }

        if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
        {
          this.CreateConfigurationContext(this.Resources.Configuration);
          this.Resources.UpdateConfiguration(this.Resources.Configuration, this.Resources.DisplayMetrics);
        }
        else
        {
          this.Resources.UpdateConfiguration(this.Resources.Configuration, this.Resources.DisplayMetrics);
        }
      }
    }

    /// <summary>
    /// The "orientation" preference means 1 = portrait, 2 = landscape, and any other value follows
    /// the device. API 18+ gets the User variants, which respect the user's rotation lock; older
    /// versions get the Sensor ones.
    /// </summary>
    protected internal void SetupRotation()
    {
      int rotation = this.m_Preferences.GetString("orientation", "0").ParseInt();
      switch (rotation)
      {
        case 1:
          if ((int)Build.VERSION.SdkInt >= 18)
            this.RequestedOrientation = ScreenOrientation.UserPortrait;
          else
            this.RequestedOrientation = ScreenOrientation.SensorPortrait;
        break;
        case 2:
          if ((int)Build.VERSION.SdkInt >= 18)
            this.RequestedOrientation = ScreenOrientation.UserLandscape;
          else
            this.RequestedOrientation = ScreenOrientation.SensorLandscape;
          break;
        default:
          this.RequestedOrientation = ScreenOrientation.Unspecified;
          break;
      }

      // The flag is compared before and after EnsureRotation, so only a real flip triggers a
      // refresh.
      var wasLanded = m_IsLanded;
      EnsureRotation();

      // Při otáčení to tady tímhle stylem nefunguje a tak fragmenty musím refreshnout odchytem OnConfigurationChanged
      if (m_Started)
      {
        if (wasLanded != m_IsLanded)
        {
          UpdateControls();
          if (StateAlreadySaved)
          {
            Deferred_Initialization.Add(ReplaceFragments);
          }
          else
          {
            this.ReplaceFragments();
          }
        }
      }
    }

    /// <summary>
    /// A forced preference decides directly. Otherwise width &gt;= height of the display counts as
    /// landscape, so 1080x1920 gives false and a square display gives true.
    /// </summary>
    private void EnsureRotation()
    {
      int rotation = this.m_Preferences.GetString("orientation", "0").ParseInt();
      if ((rotation == 1) || (rotation == 2))
      {
        m_IsLanded = (rotation == 2);
      }
      else
      {
        Rect maxBounds = new Rect();
        this.WindowManager.DefaultDisplay.GetRectSize(maxBounds);
        m_IsLanded = (maxBounds.Width() >= maxBounds.Height());
      }
    }

    protected virtual void ReplaceFragments()
    {
    }

    /// <summary>
    /// Called instead of recreation only for changes the activity declares it handles.
    /// UpdateControls always runs, but fragments are replaced only when the landscape flag changed.
    /// </summary>
    public override void OnConfigurationChanged(Configuration newConfig)
    {
      var wasLanded = m_IsLanded;
      base.OnConfigurationChanged(newConfig);
      EnsureRotation(); // Nastavi mi to m_IsLanded
      UpdateControls();

      if (wasLanded != m_IsLanded)
      {
        if (StateAlreadySaved)
        {
          Deferred_Initialization.Add(ReplaceFragments);
        }
        else
        {
          ReplaceFragments();
        }
      }
    }

    protected override void OnNewIntent(Intent intent)
    {
      base.OnNewIntent(intent);
      SetupRotation();
      m_Licenses.LoadLicenses();
    }

    protected override void OnPause()
    {
      base.OnPause();
      m_Paused = true;
    }

    protected override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      StateAlreadySaved = true;
    }

    protected override void OnPostResume()
    {
      base.OnPostResume();
      
      if (m_Paused) // Necessary to prevent redundant OnResume
      {
        m_Paused = false;
        // Runs before StateAlreadySaved is cleared, so a replacement it queues is drained by the
        // loop below.
        SetupRotation();
      }
      StateAlreadySaved = false;

      bool replace = false;
      if (Deferred_Initialization.Count > 0)
      {
        while (Deferred_Initialization.Count > 0)
        {
          // Delegates are equal when target and method match, so this spots a queued
          // ReplaceFragments of this instance, and only then is the final call skipped. Entries
          // queued while the loop runs are executed too.
          if (Deferred_Initialization[0] == new EmptyEventHandler(ReplaceFragments))
            replace = true;
          Deferred_Initialization[0]();
          Deferred_Initialization.RemoveAt(0);
        }
      }
      if (!replace)
      {
        ReplaceFragments();
      }
    }

    public override bool OnCreateOptionsMenu(IMenu menu)
    {
      MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
      return base.OnCreateOptionsMenu(menu);
    }

    /// <summary>
    /// Each item opens its screen unless this activity already is that screen, and the item counts
    /// as handled either way.
    /// </summary>
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
      switch (item.ItemId)
      {
        case Resource.Id.MainMenu_buy:
          if (!(this is BuyActivity))
            StartActivity(typeof(BuyActivity));
          return (true);
        case Resource.Id.MainMenu_settings:
          if (!(this is SettingsActivity))
            StartActivity(typeof(SettingsActivity));
          return (true);
        case Resource.Id.MainMenu_about:
          if (!(this is AboutActivity))
            StartActivity(typeof(AboutActivity));
          return (true);
      } // switch

      return (base.OnOptionsItemSelected(item));
    }

    #endregion

    /// <summary>
    /// Returns true only if the permission is already granted. Otherwise a system request starts
    /// and false is returned, with the answer arriving in OnRequestPermissionsResult under
    /// requestCode.
    /// </summary>
    protected Boolean AskForPermissions(String permission, Int32 requestCode)
    {
      if (this.CheckSelfPermission(permission) == Permission.Granted)
      {
        return true;
      }
      if (this.ShouldShowRequestPermissionRationale(permission))
      {
        RequestPermissions(new String[] { permission }, requestCode);
      }
      else
      {
        RequestPermissions(new String[] { permission }, requestCode);
      }

      return (false);
    }

    protected virtual void UpdateControls()
    {
    }
  }
}
