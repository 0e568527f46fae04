// Stand-in for the host application's framework: the bases of its data visualizations and the
// interface of views that render to an image.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace DataVisualization
{
  public class BaseDataVisualizationViewModel : INotifyPropertyChanged, IDisposable
  {
    public event PropertyChangedEventHandler PropertyChanged;

    ~BaseDataVisualizationViewModel()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    protected void RaisePropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }

  /// <summary>
  /// The host's view, which holds a plug-in's view as its content.
  /// </summary>
  public class BaseDataVisualizationView : UserControl
  {
    /// <summary>
    /// Whether the view is shown in a combined plot; inherited by every element below the view.
    /// </summary>
    public static readonly DependencyProperty CombinedPlotModeProperty =
      DependencyProperty.RegisterAttached("CombinedPlotMode", typeof(bool), typeof(BaseDataVisualizationView),
      new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
  }
}

namespace DataVisualization.ImageGenerator
{
  public interface IImageGenerator
  {
    Bitmap GetImage(double width, double height);

    Bitmap GetImage(double width, double height, double dResolutionX, double dResolutionY);
  }
}
