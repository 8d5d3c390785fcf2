/*
 * Lazily creates subclasses that turn a lifted weight into a performance class, and caches one
 * instance per table id for the whole process. GetInstance passes the id through
 * Strings.RemoveDiacritics, then looks it up under a lock in a case-insensitive dictionary. On a
 * miss it resolves a type by reflection and stores the new instance. Each subclass implements the
 * eight-argument GetPerformanceClass. Subclasses can use the protected threshold helpers, and the
 * public seven-argument overload passes today's date.
 */
using System;
using System.Collections.Generic;
using Powerlifter.Types;

namespace Powerlifter.Rules
{
  /// <summary>
  /// Base class for providing of an external performance tables
  /// </summary>
  public abstract class PerformanceTables : IPerformanceTables
  {
    /// <summary>
    /// Keys are ids with diacritics removed and are compared ignoring case, so "ČSST", "CSST" and
    /// "csst" all share one instance.
    /// </summary>
    private static readonly Dictionary<string, PerformanceTables> m_Tables = new Dictionary<string, PerformanceTables>(StringComparer.OrdinalIgnoreCase);
    private static readonly object m_TablesLock = new object();

    public abstract PerformanceClass? GetPerformanceClass(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags, DateTime? today);

    public static PerformanceTables CSST { get { return GetInstance("ČSST"); } }
    public static PerformanceTables CAST { get { return GetInstance("ČAST"); } }
    public static PerformanceTables FCST { get { return GetInstance("FČST"); } }

    protected PerformanceTables()
    {
    }

    #region Performance classes

    public static PerformanceTables GetInstance(string id)
    {
      if (Strings.IsEmpty(id)) throw new ArgumentException("ID is null or empty!", nameof(id));

      PerformanceTables tables = null;

      id = Strings.RemoveDiacritics(id);

      // Performance tables for all evets are cached into a dictionary by its name
      lock (m_TablesLock)
      {
        // If no type is found, nothing is cached and null is returned, so every later call for
        // that id repeats the reflection lookup.
        if (!m_Tables.TryGetValue(id, out tables))
        {
          // Resolves Powerlifter.Rules.Performance.<id> ignoring case, without throwing on
          // failure; a name that is not assembly-qualified is searched only in the calling
          // assembly and mscorlib.
          Type type = Type.GetType(typeof(PerformanceTables).Namespace + ".Performance." + id, false, true);
          if (type != null)
          {
            // Needs a public parameterless constructor on the found type, and the cast throws if
            // the type does not derive from PerformanceTables.
            tables = (PerformanceTables)Activator.CreateInstance(type);
            m_Tables.Add(id, tables);
          }
        }
      }
      return tables;
    }

    public virtual MeasureUnit? Unit
    {
      get { return MeasureUnit.Kilogram; }
    }

    protected PerformanceClass? GetPerformanceClass(decimal liftedWeight, double? elite, double? mvt, double? vt1, double? vt2, double? vt3)
    {
      return GetPerformanceClass(liftedWeight, elite, mvt, vt1, vt2, vt3, null);
    }

    protected PerformanceClass? GetPerformanceClass(decimal liftedWeight, double? elite, double? mvt, double? vt1, double? vt2, double? vt3, double? vt4)
    {
      double weight = (double)liftedWeight;
      // Thresholds are tried from the highest class down, null thresholds are skipped, and the
      // first one reached wins; with elite 250, MVT 220, VT1 200 and 210 lifted, the result is
      // VT1. Below every threshold the result is null.
      if (elite.HasValue && weight >= elite.Value) return PerformanceClass.Elite;
      if (mvt.HasValue && weight >= mvt.Value) return PerformanceClass.MVT;
      if (vt1.HasValue && weight >= vt1.Value) return PerformanceClass.VT1;
      if (vt2.HasValue && weight >= vt2.Value) return PerformanceClass.VT2;
      if (vt3.HasValue && weight >= vt3.Value) return PerformanceClass.VT3;
      if (vt4.HasValue && weight >= vt4.Value) return PerformanceClass.VT4;
      return null;
    }

    public PerformanceClass? GetPerformanceClass(Division division, decimal bodyWeight, Sex sex, Exercise? exercise, decimal liftedWeight, decimal liftedPoints, CompetitionFlags? flags)
    {
      return GetPerformanceClass(division, bodyWeight, sex, exercise, liftedWeight, liftedPoints, flags, DateTime.Today);
    }

    /// <summary>
    /// Converts PerformanceClass enumeration into a local name
    /// </summary>
    /// <param name="pc">PerformanceClass</param>
    /// <returns>Local name</returns>
    public virtual string GetPerformanceClassName(PerformanceClass pc)
    {
      return pc.ToString();
    }

    #endregion
  }
}
