// Stand-in for the host application's framework: its helper for work on the UI thread.
using System;
using System.Windows;
using System.Windows.Threading;

namespace Vca.NET
{
  public static class ThreadingHelper
  {
    /// <summary>
    /// Runs the action on the application's dispatcher thread: at once when already on it, or
    /// when there is no application.
    /// </summary>
    public static void DispatcherInvoke(Action action)
    {
      Dispatcher dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
      if (dispatcher == null || dispatcher.CheckAccess())
        action();
      else
        dispatcher.Invoke(action);
    }
  }
}
