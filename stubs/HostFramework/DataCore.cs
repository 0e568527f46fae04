// Stand-in for the host application's framework: its data containers, with only what this
// plug-in and its example call. Dispose releases the object, and IsDisposed then shows it.
using System;

namespace VcaCLR.DataCore
{
  /// <summary>
  /// A two-dimensional data set, such as a height or an intensity map.
  /// </summary>
  public class Data2D : IDisposable
  {
    public bool IsDisposed { get; private set; }

    public void Dispose()
    {
      IsDisposed = true;
    }
  }

  /// <summary>
  /// A container of named values, such as cursors, axis limits or settings.
  /// </summary>
  public class DataContainer : IDisposable
  {
    public bool IsDisposed { get; private set; }

    public void Dispose()
    {
      IsDisposed = true;
    }
  }
}
