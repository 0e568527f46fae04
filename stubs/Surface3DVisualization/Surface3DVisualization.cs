// Stand-in for the native 3D surface renderer, Surface3DVisualization.dll. It keeps what the host
// hands it and draws nothing, so it never reports contour, cross-section or cursor changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VcaCLR.DataCore;

namespace Vision.DataVisualizationManager
{
  public class Surface3DVisualization : INotifyPropertyChanged
  {
    private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
    private DataContainer m_Config;

    /// <summary>
    /// The real renderer draws into the given window; this one draws nothing.
    /// </summary>
    public Surface3DVisualization(IntPtr hWnd)
    {
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public double FontSize { get; set; }
    public bool IsVisible { get; set; }
    public bool CombinedPlotMode { get; set; }
    public Point AxisLocation { get; set; }
    public Tuple<Data2D, Data2D> ImageDataPair { get; set; }
    public Data2D ColorIntensityData { get; set; }
    public int ContourLayout { get; }
    public DataContainer CrossSectionPosition { get; }
    public DataContainer CursorPosition { get; }

    public void SetProperty(string name, object value)
    {
      m_Properties[name] = value;
    }

    public void ResetRenderer()
    {
    }

    public void WriteToDC(IntPtr hDC, int width, int height)
    {
    }

    public void LoadConfig(DataContainer p_Config)
    {
      m_Config = p_Config;
    }

    public void ResetConfig()
    {
      m_Config = null;
    }

    public void StoreConfig(DataContainer op_Config)
    {
    }
  }
}
