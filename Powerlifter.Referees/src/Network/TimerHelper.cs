/*
 * Converts timer and clock-synchronisation propagator messages to and from comma-separated text
 * lines. MessageToCommand writes "TIMER" plus a verb, then fixed fields in the order start ticks,
 * period ticks, elapsed ticks, rest ticks, status number, mode number, ending with CRLF.
 * CommandToMessage reads text that begins with the verb itself, not the word "TIMER". It expects
 * the fields at those same positions, so the field order must be changed in both methods together.
 */
using System;
using System.Text;
using Powerlifter.Results.Propagators;

namespace Powerlifter.Referees.Network
{
    /// <summary>
    /// Network message-related utilities.
    /// </summary>
    internal static class TimerHelper
    {
        /// <summary>
        /// Serializes a message to a timer command to be sent over the wire.
        /// </summary>
        internal static string MessageToCommand(PropagatorMessage msg)
        {
            // Shared by the Initialize case and the four timer-event cases.
            TimerData td;
            var sb = new StringBuilder();
            switch (msg.Type)
            {
                case PropagatorMessageType.Initialize:
                    // An Initialize message whose data has no timer becomes a bare "TIMER INIT"
                    // line. CommandToMessage reads that back as Initialize with null data.
                    td = (msg.Data as InitData)?.Timer;
                    if (td != null)
                    {
                        sb.Append("TIMER INIT");
                        // Null values become empty fields, so every later field keeps its
                        // position. For example, a null Start with a 600000000-tick period gives
                        // "TIMER INIT,,600000000,...".
                        sb.Append(',').Append(td.Start?.Ticks.ToString() ?? String.Empty);
                        sb.Append(',').Append(td.Period?.Ticks.ToString() ?? String.Empty);
                        sb.Append(',').Append(td.Elapsed.Ticks);
                        sb.Append(',').Append(td.Rest?.Ticks.ToString() ?? String.Empty);
                        // Enums are written as their integer values.
                        sb.Append(',').Append((int)td.Status);
                        sb.Append(',').Append((int)td.Mode);
                        sb.Append("\r\n");
                    }
                    else
                        sb.Append("TIMER INIT\r\n");
                    break;
                case PropagatorMessageType.TimerStarted:
                case PropagatorMessageType.TimerLap:
                case PropagatorMessageType.TimerStopped:
                case PropagatorMessageType.TimerReseted:
                    // If the data is not TimerData, nothing is appended and the method returns
                    // null.
                    td = msg.Data as TimerData;
                    if (td != null)
                    {
                        sb.Append("TIMER ");
                        if (msg.Type == PropagatorMessageType.TimerStarted)
                            sb.Append("START");
                        else if (msg.Type == PropagatorMessageType.TimerLap)
                            sb.Append("LAP");
                        else if (msg.Type == PropagatorMessageType.TimerStopped)
                            sb.Append("STOP");
                        else if (msg.Type == PropagatorMessageType.TimerReseted)
                            sb.Append("RESET");
                        sb.Append(',').Append(td.Start?.Ticks.ToString() ?? String.Empty);
                        sb.Append(',').Append(td.Period?.Ticks.ToString() ?? String.Empty);
                        sb.Append(',').Append(td.Elapsed.Ticks);
                        sb.Append(',').Append(td.Rest?.Ticks.ToString() ?? String.Empty);
                        sb.Append(',').Append((int)td.Status);
                        sb.Append(',').Append((int)td.Mode);
                        sb.Append("\r\n");
                    }
                    break;
                case PropagatorMessageType.TimeSynch:
                    TimeSynchData ts = msg.Data as TimeSynchData;
                    if (ts != null)
                    {
                        sb.Append("TIMER SYNCH");
                        // Trailing absent timestamps are omitted, but an absent one before a
                        // present one is kept as an empty field. For example, T1 and T3 set with
                        // T2 null gives "TIMER SYNCH,t1,,t3", T1 alone gives "TIMER SYNCH,t1", and
                        // none gives "TIMER SYNCH".
                        if (ts.T1.HasValue || ts.T2.HasValue || ts.T3.HasValue)
                        {
                            sb.Append(',').Append(ts.T1?.Ticks.ToString() ?? String.Empty);
                            if (ts.T2.HasValue || ts.T3.HasValue)
                            {
                                sb.Append(',').Append(ts.T2?.Ticks.ToString() ?? String.Empty);
                                if (ts.T3.HasValue)
                                    sb.Append(',').Append(ts.T3?.Ticks.ToString() ?? String.Empty);
                            }
                        }
                        sb.Append("\r\n");
                    }
                    break;
                default:
                    // These message types don't go to timers
                    break;
            }

            // Null means there is nothing to send: either the type is unsupported or the data was
            // missing or of the wrong class. Callers must check for it.
            if (sb.Length == 0)
                return null;
            return sb.ToString();
        }

        /// <summary>
        /// Parses a timer command and returns an equivalent propagation message.
        /// </summary>
        internal static PropagatorMessage CommandToMessage(string argument)
        {
            // An empty argument yields no message.
            if (argument.IsEmpty())
                return null;

            PropagatorMessageType? type = null;
            object d = null;

            string[] items = argument.Split(',');
            // Verbs are matched without regard to case. The guards reject short lines: INIT must
            // have exactly one item or at least six. The other verbs need at least six, so for
            // example "STOP,1,2" matches no case and returns null.
            switch (items[0].ToUpper())
            {
                case "INIT" when items.Length == 1:
                    type = PropagatorMessageType.Initialize;
                    break;
                case "START" when items.Length >= 6:
                case "LAP" when items.Length >= 6:
                case "STOP" when items.Length >= 6:
                case "RESET" when items.Length >= 6:
                // INIT with timer fields is parsed like the event verbs, but the result is wrapped
                // in InitData.
                case "INIT" when items.Length >= 6:
                    if (items[0].ToUpper() == "START")
                        type = PropagatorMessageType.TimerStarted;
                    else if (items[0].ToUpper() == "LAP")
                        type = PropagatorMessageType.TimerLap;
                    else if (items[0].ToUpper() == "STOP")
                        type = PropagatorMessageType.TimerStopped;
                    else if (items[0].ToUpper() == "RESET")
                        type = PropagatorMessageType.TimerReseted;
                    else if (items[0].ToUpper() == "INIT")
                        type = PropagatorMessageType.Initialize;
                    long? start = Numbers.ParseNullableLong(items[1]);
                    long? period = Numbers.ParseNullableLong(items[2]);
                    // Index 3 (elapsed) is skipped here because it is not nullable. It is parsed
                    // below with a fallback of 0.
                    long? rest = Numbers.ParseNullableLong(items[4]);
                    TimerData td = new TimerData();
                    // SetValues takes mode before status, the reverse of the wire order. When only
                    // six fields arrive, the mode defaults to Countdown. DateTime values are
                    // rebuilt from raw ticks, so the sender's DateTimeKind is not carried.
                    td.SetValues(start != null ? new DateTime(start.Value) : default(DateTime?),
                        period != null ? TimeSpan.FromTicks(period.Value) : default(TimeSpan?),
                        TimeSpan.FromTicks(Numbers.ParseLong(items[3], 0)),
                        rest != null ? TimeSpan.FromTicks(rest.Value) : default(TimeSpan?),
                        items.Length > 6 ? Utils.ChangeType<TimerMode>(items[6]) : TimerMode.Countdown,
                        Utils.ChangeType<TimerStatus>(items[5]));
                    if (type == PropagatorMessageType.Initialize)
                        d = new InitData { Timer = td };
                    else d = td;
                    break;
                case "SYNCH":
                    // SYNCH accepts any field count, so the trimmed output of MessageToCommand
                    // round-trips. Missing fields become null and any extra fields are ignored.
                    long? t1 = items.Length > 1 ? Numbers.ParseNullableLong(items[1]) : null;
                    long? t2 = items.Length > 2 ? Numbers.ParseNullableLong(items[2]) : null;
                    long? t3 = items.Length > 3 ? Numbers.ParseNullableLong(items[3]) : null;
                    d = new TimeSynchData { T1 = t1 != null ? new DateTime(t1.Value) : default(DateTime?), T2 = t2 != null ? new DateTime(t2.Value) : default(DateTime?), T3 = t3 != null ? new DateTime(t3.Value) : default(DateTime?) };
                    type = PropagatorMessageType.TimeSynch;
                    break;
            }

            // Every parsed message targets the timer. An unknown verb leaves the type null and
            // returns null.
            return type != null ? new PropagatorMessage(PropagatorTarget.Timer, type.Value, d) : null;
        }
    }
}
