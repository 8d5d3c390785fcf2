using System.Threading;

using Powerlifter.Results.Propagators;

namespace Powerlifter.Results.Propagators
{
  /// <summary>
  /// Delegate for initializing a remote (empty) results
  /// </summary>
  public delegate void PropagatorDataEventHandler(IPropagator propagator, InitData data);
  /// <summary>
  /// Delegate for sending and receiving messages
  /// </summary>
  public delegate void PropagatorMessageEventHandler(IPropagator propagator, PropagatorMessage msg);

  /// <summary>
  /// Base interface for all propagators
  /// </summary>
  public interface IPropagator
  {
    /// <summary>
    /// Synchronize context for GUI (invokation in the main thread)
    /// </summary>
    SynchronizationContext SynchContext { get; set; }

    /// <summary>
    /// Event signals that a message to initialize a remote results is not null of which is sent to 
    /// the client from server during initialization
    /// </summary>
    event PropagatorDataEventHandler DataNeeed;
    /// <summary>
    /// Event signals that propagator receives a new message
    /// </summary>
    event PropagatorMessageEventHandler NewMessage;

    /// <summary>
    /// Send message through internal communicator infrastructure to all subscribers
    /// </summary>
    /// <param name="msg"></param>
    void SendMessage(PropagatorMessage msg);
  }
}
