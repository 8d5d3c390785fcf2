/*
 * Byte-backed, serializable enums that label propagator messages by target and kind, plus the
 * timer's mode and status.
 */
using System;

namespace Powerlifter.Results.Propagators
{
  [Serializable]
  public enum PropagatorTarget : byte
  {
    Results = 1,
    Records = 2,
    Internal = 3,
    Timer = 4,
  }

  [Serializable]
  public enum PropagatorMessageType : byte
  {
    Initialize = 0,

    PropertiesChanged = 1,

    EntitiesAdded = 2,
    EntitiesChanged = 3,
    EntitiesRemoved = 4,

    TimeSynch = 5,

    TimerStarted = 6,
    /// <summary>
    /// TimerLap is listed here but numbered 11; explicit values mean member order never changes the
    /// stored byte.
    /// </summary>
    TimerLap = 11,
    TimerStopped = 7,
    TimerReseted = 8,

    Licenses = 10,

    Custom = 9
  }

  [Serializable]
  public enum TimerMode : byte
  {
    Countdown = 1, 
    Stopwatch = 2,
  }

  [Serializable]
  public enum TimerStatus : byte
  {
    Stopped = 1,
    Running = 2,
    Timeout = 3,
  }
}
