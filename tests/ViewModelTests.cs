/*
 * Checks that disposing a _3DiViewModel releases both Data2D pairs and the cursor and z-axis limit
 * containers, but leaves the color intensity data undisposed, using the IsDisposed flag each stub
 * data object sets.
 */
using System;
using VcaCLR.DataCore;
using Xunit;

namespace _3Di.Tests
{
  public class ViewModelTests
  {
    [Fact]
    public void DisposeReleasesThePairsCursorsAndLimitsButNotTheColorData()
    {
      var dataPair = Tuple.Create(new Data2D(), new Data2D());
      var rawDataPair = Tuple.Create(new Data2D(), new Data2D());
      var viewModel = new _3DiViewModel
      {
        DataPair = dataPair,
        RawDataPair = rawDataPair,
        CursorInfo = new DataContainer(),
        ZAxisUserLimits = new DataContainer(),
        ColorData = new Data2D(),
      };
      // The objects are read back before Dispose so the assertions check the very instances the
      // view model held, whatever its properties return afterwards.
      var cursorInfo = viewModel.CursorInfo;
      var zAxisUserLimits = viewModel.ZAxisUserLimits;
      var colorData = viewModel.ColorData;

      viewModel.Dispose();

      Assert.True(dataPair.Item1.IsDisposed && dataPair.Item2.IsDisposed);
      Assert.True(rawDataPair.Item1.IsDisposed && rawDataPair.Item2.IsDisposed);
      Assert.True(cursorInfo.IsDisposed);
      Assert.True(zAxisUserLimits.IsDisposed);
      // Dispose is expected to leave ColorData alone.
      Assert.False(colorData.IsDisposed);
    }
  }
}
