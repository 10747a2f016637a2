using System;
using NationalInstruments.LicenseManagement.Engine;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// Helper service to perform action on dispose
  /// </summary>
  public sealed class DisposableAction : IDisposable
  {
    private readonly Action action;
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="action">Action to perform on control dispose</param>
    public DisposableAction(Action action)
    {
      // The action is stored as given and is not checked for null.
      this.action = action;
    }

    /// <summary>
    /// Performs provided action
    /// </summary>
    public void Dispose()
    {
      // Runs the action on every call, so disposing twice runs it twice.
      action();
    }
  }
}
