// The example host: it does the host application's part for the 3D surface view and no more.
using System;
using System.Windows;
using _3Di;
using DataVisualization;
using VcaCLR.DataCore;

namespace Example
{
  public static class Program
  {
    /// <summary>
    /// WPF needs its UI created and run on a single-threaded apartment thread, which this attribute
    /// gives Main.
    /// </summary>
    [STAThread]
    public static void Main()
    {
      Application application = new Application();
      _3DiViewModel viewModel = new _3DiViewModel();
      // The example supplies a pair of empty Data2D objects so the DataPair binding has a value
      // from the start.
      viewModel.DataPair = new Tuple<Data2D, Data2D>(new Data2D(), new Data2D());

      DataVisualLayout layout = new DataVisualLayout();
      layout.DataContext = viewModel;
      // Each path names a property of the view model assigned as DataContext just above.
      layout.SetBinding(DataVisualLayout.DataPairProperty, "DataPair");
      layout.SetBinding(DataVisualLayout.PlotColorIntensityData2DProperty, "ColorData");
      layout.SetBinding(DataVisualLayout.CursorInfoProperty, "CursorInfo");
      layout.SetBinding(DataVisualLayout.ZAxisUserLimitsProperty, "ZAxisUserLimits");
      layout.SetBinding(DataVisualLayout.PaletteIndexProperty, "PaletteIndex");
      layout.SetBinding(DataVisualLayout.MaxContrastProperty, "MaxContrast");

      Window window = new Window();
      window.Title = "3Di surface view";
      window.Width = 800;
      window.Height = 600;
      // Wrapping the layout in the host view lets it inherit CombinedPlotMode, which stays at its
      // default of false here.
      window.Content = new BaseDataVisualizationView { Content = layout };
      // Closing the window is the layout's cue to run OnClosed; without this handler nothing here
      // calls it.
      window.Closed += (sender, e) => layout.OnClosed();
      application.Run(window);
    }
  }
}
