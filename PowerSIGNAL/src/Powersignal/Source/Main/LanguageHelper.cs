/*
 * Keeps the table of languages the app offers, each flagged by LanguageSupport, and maps culture
 * tags onto it. The static constructor builds and sorts the table. ResolveCultureName picks the
 * closest entry for a requested support level, and GetDefaultLanguage caches the OS-derived
 * result. SetupCulture and RevertCulture let a thread switch cultures temporarily, saving the
 * previous cultures on a per-thread stack under a lock.
 */
using Powerlifter;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Linq;

namespace PowerSIGNAL
{
  public static class LanguageHelper
  {
    private static readonly List<LanguageInfo> m_SupportedLanguages;
    /// <summary>
    /// Holds one last-in first-out stack of saved (culture, UI culture) pairs per thread. Threads
    /// are never removed, and access goes through m_CulturesLock.
    /// </summary>
    private static readonly Dictionary<Thread, List<Tuple<CultureInfo, CultureInfo>>> m_Cultures;
    private static readonly Object m_CulturesLock = new Object();
    private static String m_DefaultLanguage;
    private static String m_DefaultUILanguage;

    static LanguageHelper()
    {
      LanguageHelper.m_SupportedLanguages = new List<LanguageInfo>();
      LanguageHelper.m_SupportedLanguages.Add(new LanguageInfo("cs-CZ", "Čeština", LanguageSupport.All));
      LanguageHelper.m_SupportedLanguages.Add(new LanguageInfo("sk-SK", "Slovenčina", LanguageSupport.All));
      LanguageHelper.m_SupportedLanguages.Add(new LanguageInfo("en-US", "English (US)", LanguageSupport.All));
      LanguageHelper.m_SupportedLanguages.Add(new LanguageInfo("en-GB", "English (GB)", LanguageSupport.Runtime));

      // Neutral cultures from this list become Runtime entries unless a regional entry already
      // covers them. "cs", "sk" and "en" are skipped because of "cs-CZ", "sk-SK" and "en-US",
      // while "de" would be added as ID "de" under its native name with the first letter
      // capitalized.
      String[] all = new String[] { "cs", "sk", "en", "ru", "hu", "es", "de", "pl", "fr", "nl", "pt", "bg", "hr", "sr", "bs", "da", "fi", "sv", "is", "it", "ro", "uk" };
      var cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
      foreach (var culture in cultures)
      {
        if (all.Contains(culture.Name))
        {
          // add ends true when a regional entry covers the language, and in that case nothing is
          // added.
          bool add = false;
          foreach (LanguageInfo info in LanguageHelper.m_SupportedLanguages)
          {
            if (info.ID.StartsWith(culture.Name + "-"))
            {
              add = true;
              break;
            }
          }
          if (!add)
          {
            LanguageInfo info = GetLanguageInfo(culture.Name);
            if (info != null)
            {
              info.Support |= LanguageSupport.Runtime;
            }
            else
            {
              String name = Char.ToUpper(culture.NativeName[0]) + culture.NativeName.Substring(1);
              info = new LanguageInfo(culture.Name, name, LanguageSupport.Runtime);
              LanguageHelper.m_SupportedLanguages.Add(info);
            }
          }
        }
      }

      // Sorts by display name, ignoring case, not by ID. The prefix search in ResolveCultureName
      // returns the first match in this order.
      LanguageHelper.m_SupportedLanguages.Sort(delegate(LanguageInfo lang1, LanguageInfo lang2)
      {
        if (lang1 == lang2) return 0;
        return String.Compare(lang1.Name, lang2.Name, true);
      });

      LanguageHelper.m_Cultures = new Dictionary<Thread, List<Tuple<CultureInfo, CultureInfo>>>();
      LanguageHelper.m_Cultures.Add(Thread.CurrentThread, new List<Tuple<CultureInfo, CultureInfo>>());
    }

    /// <summary>
    /// Pushes the current pair even when nothing changes, so every call must be matched by exactly
    /// one RevertCulture. Both cultures are set to the same specific culture when either name
    /// differs.
    /// </summary>
    public static void SetupCulture(String culture)
    {
      Thread thread = Thread.CurrentThread;
      lock (LanguageHelper.m_CulturesLock)
      {
        List<Tuple<CultureInfo, CultureInfo>> list;
        if (!LanguageHelper.m_Cultures.TryGetValue(thread, out list))
        {
          list = new List<Tuple<CultureInfo, CultureInfo>>();
          LanguageHelper.m_Cultures.Add(thread, list);
        }
        list.Add(new Tuple<CultureInfo, CultureInfo>(thread.CurrentCulture, thread.CurrentUICulture));
      }

      if ((String.Compare(thread.CurrentCulture.Name, culture, true) != 0) || (String.Compare(thread.CurrentUICulture.Name, culture, true) != 0))
      {
        CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(culture);
        thread.CurrentCulture = cultureInfo;
        thread.CurrentUICulture = cultureInfo;
      }
    }

    /// <summary>
    /// Pops and restores the last saved pair. If there is no stack, or the stack is empty, it does
    /// nothing.
    /// </summary>
    public static void RevertCulture()
    {
      Thread thread = Thread.CurrentThread;
      Tuple<CultureInfo, CultureInfo> old;
      lock (LanguageHelper.m_CulturesLock)
      {
        List<Tuple<CultureInfo, CultureInfo>> list;
        if (!LanguageHelper.m_Cultures.TryGetValue(thread, out list))
        {
          return;
        }
        if (list.Count == 0) return;
        old = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
      }

      thread.CurrentCulture = old.Item1;
      thread.CurrentUICulture = old.Item2;
    }

    public static LanguageInfo GetLanguageInfo(String culture)
    {
      foreach (var item in LanguageHelper.m_SupportedLanguages)
      {
        if (String.Compare(item.ID, culture, true) == 0)
        {
          return item;
        }
      }
      return null;
    }

    /// <summary>
    /// A null support matches any entry with that ID. Otherwise the entry must carry every
    /// requested flag; for example, "en-GB" passes for Runtime.
    /// </summary>
    public static Boolean IsLanguageSupported(String culture, LanguageSupport? support)
    {
      foreach (var item in LanguageHelper.m_SupportedLanguages)
      {
        if (String.Compare(item.ID, culture, true) == 0)
        {
          if (!support.HasValue || ((item.Support & support.Value) == support.Value))
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// A disabled check counts as passing, so with both flags false the method returns true.
    /// </summary>
    public static Boolean IsCurrentLanguage(String culture, Boolean checkRuntime = true, Boolean checkUI = true)
    {
      return ((!checkRuntime) || (String.Compare(culture, CultureInfo.CurrentCulture.Name, true) == 0)) &&
             ((!checkUI) || (String.Compare(culture, CultureInfo.CurrentUICulture.Name, true) == 0));
    }

    private static String GetDefaultRuntimeLanguageByOS()
    {
      return Thread.CurrentThread.CurrentCulture.Name;
    }

    private static String GetDefaultUILanguageByOS()
    {
      return CultureInfo.InstalledUICulture.Name;
    }

    /// <summary>
    /// A mask with UserInterface or Screens is answered from the UI default before Runtime is
    /// checked. The UI default starts from the installed UI culture, but English is replaced by the
    /// thread culture, so an English UI with "de-DE" formatting resolves from "de-DE". Results are
    /// cached in static fields, so later OS changes are not seen.
    /// </summary>
    public static String GetDefaultLanguage(LanguageSupport support)
    {
      if ((support & (LanguageSupport.UserInterface | LanguageSupport.Screens)) != 0)
      {
        if (LanguageHelper.m_DefaultUILanguage.IsEmpty())
        {
          String language = LanguageHelper.GetDefaultUILanguageByOS();
          if ((language == "en") || (language.StartsWith("en-")))
          {
            language = LanguageHelper.GetDefaultRuntimeLanguageByOS();
          }
          LanguageHelper.m_DefaultUILanguage = ResolveCultureName(language, support);
        }
        return LanguageHelper.m_DefaultUILanguage;
      }
      else if ((support & LanguageSupport.Runtime) != 0)
      {
        if (LanguageHelper.m_DefaultLanguage.IsEmpty())
        {
          String language = LanguageHelper.GetDefaultRuntimeLanguageByOS();
          LanguageHelper.m_DefaultLanguage = ResolveCultureName(language, support);
        }
        return LanguageHelper.m_DefaultLanguage;
      }
      else
      {
        // With neither flag, the thread culture is returned unresolved and uncached.
        return Thread.CurrentThread.CurrentCulture.Name;
      }
    }

    /// <summary>
    /// Tries the exact tag, then the bare language of a regional tag, then the first sorted entry
    /// with that language prefix and the required support, then "en-US", and finally "cs-CZ"
    /// without any check. For Runtime, "en_AU" becomes "en-AU". No entry exists for "en-AU" or
    /// "en", and "English (GB)" sorts before "English (US)", so "en-GB" is returned.
    /// </summary>
    public static String ResolveCultureName(String culture, LanguageSupport? support)
    {
      culture = culture.Replace('_', '-');
      if (IsLanguageSupported(culture, support))
      {
        return culture;
      }
      String[] parts = culture.ToLowerInvariant().Split('-');
      if (parts.Length > 1)
      {
        if (IsLanguageSupported(parts[0], support))
        {
          return parts[0];
        }
      }
      foreach (var item in LanguageHelper.m_SupportedLanguages)
      {
        if (item.ID.StartsWith(parts[0] + "-"))
        {
          if (!support.HasValue || ((item.Support & support.Value) == support.Value))
          {
            return item.ID;
          }
        }
      }
      if (IsLanguageSupported("en-US", support))
      {
        return "en-US";
      }
      return "cs-CZ";
    }
  }

  public class LanguageInfo
  {
    public String ID { get; private set; }
    public String Name { get; private set; }
    /// <summary>
    /// The internal setter lets the static constructor add Runtime to an existing entry.
    /// </summary>
    public LanguageSupport Support { get; internal set; }

    internal LanguageInfo(String id, String name, LanguageSupport support)
    {
      this.ID = id;
      this.Name = name;
      this.Support = support;
    }

    /// <summary>
    /// Returns the display name rather than the ID.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }
  }
}
