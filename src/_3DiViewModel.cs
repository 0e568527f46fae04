/*
 * Holds the bindable state of the surface plot view and announces each change through the base
 * class's RaisePropertyChanged. The axis, layout, position, cursor, limit, palette and contrast
 * setters skip values equal to the stored one. The data, color and zoom setters notify on every
 * assignment. Dispose releases the data pairs, cursor info and Z limits it still holds.
 */
using System;
using System.Windows;
using DataVisualization;
using VcaCLR.DataCore;

namespace _3Di
{
  public class _3DiViewModel : BaseDataVisualizationViewModel
  {
    private Point m_AxisLocation = new Point(0, 0);
    private int m_ContourLayout;
    private DataContainer m_CrossSectionPosition;
    private DataContainer m_CursorPosition;
    private Tuple<Data2D, Data2D> m_RawDataPair;
    private Tuple<Data2D, Data2D> m_DataPair;
    private Data2D m_RawColorData;
    private Data2D m_ColorData;
    private DataContainer m_CursorInfo;
    /// <summary>
    /// All four fields start as NaN; the setter has no equality check and always notifies.
    /// </summary>
    private Rect m_ZoomInWindow = new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN);
    private DataContainer m_ZAxisUserLimits;

    /// <summary>
    /// Same defaults as ControlHost (palette 1, contrast off).
    /// </summary>
    private int m_iPaletteIndex = 1;

    private bool m_bMaxContrast = false;

    public Point AxisLocation
    {
      get
      {
        return m_AxisLocation;
      }
      set
      {
        if (m_AxisLocation != value)
        {
          m_AxisLocation = value;
          RaisePropertyChanged("AxisLocation");
        }
      }
    }
    public int ContourLayout
    {
      get
      {
        return m_ContourLayout;
      }
      set
      {
        if (m_ContourLayout != value)
        {
          m_ContourLayout = value;
          RaisePropertyChanged("ContourLayout");
        }
      }
    }
    public DataContainer CrossSectionPosition
    {
      get
      {
        return m_CrossSectionPosition;
      }
      set
      {
        if (m_CrossSectionPosition != value)
        {
          m_CrossSectionPosition = value;
          RaisePropertyChanged("CrossSectionPosition");
        }
      }
    }
    public DataContainer CursorPosition
    {
      get
      {
        return m_CursorPosition;
      }
      set
      {
        if (m_CursorPosition != value)
        {
          m_CursorPosition = value;
          RaisePropertyChanged("CursorPosition");
        }
      }
    }
    /// <summary>
    /// Assigning the same tuple again still raises RawDataPair, so listeners can be made to re-read
    /// the data.
    /// </summary>
    public Tuple<Data2D, Data2D> RawDataPair
    {
      get
      {
        return m_RawDataPair;
      }
      set
      {
        m_RawDataPair = value;
        RaisePropertyChanged("RawDataPair");
      }
    }
    public Tuple<Data2D, Data2D> DataPair
    {
      get
      {
        return m_DataPair;
      }
      set
      {
        m_DataPair = value;
        RaisePropertyChanged("DataPair");
      }
    }
    public Data2D RawColorData
    {
      get
      {
        return m_RawColorData;
      }
      set
      {
        m_RawColorData = value;
        RaisePropertyChanged("RawColorData");
      }
    }
    public Data2D ColorData
    {
      get
      {
        return m_ColorData;
      }
      set
      {
        m_ColorData = value;
        RaisePropertyChanged("ColorData");
      }
    }
    public Rect ZoomInWindow
    {
      get
      {
        return m_ZoomInWindow;
      }
      set
      {
        m_ZoomInWindow = value;
        RaisePropertyChanged("ZoomInWindow");
      }
    }
    /// <summary>
    /// An assignment equal to the stored container raises nothing.
    /// </summary>
    public DataContainer CursorInfo
    {
      get { return m_CursorInfo; }
      set
      {
        if (m_CursorInfo != value)
        {
          m_CursorInfo = value;
          RaisePropertyChanged("CursorInfo");
        }
      }
    }
    public DataContainer ZAxisUserLimits
    {
      get { return m_ZAxisUserLimits; }
      set
      {
        if (m_ZAxisUserLimits != value)
        {
          m_ZAxisUserLimits = value;
          RaisePropertyChanged("ZAxisUserLimits");
        }
      }
    }
    public int PaletteIndex
    {
      get { return m_iPaletteIndex; }
      set
      {
        if (m_iPaletteIndex != value)
        {
          m_iPaletteIndex = value;
          RaisePropertyChanged("PaletteIndex");
        }
      }
    }
    public bool MaxContrast
    {
      get
      {
        return m_bMaxContrast;
      }
      set
      {
        if (m_bMaxContrast != value)
        {
          m_bMaxContrast = value;
          RaisePropertyChanged("MaxContrast");
        }
      }
    }

    private bool m_bHasBeenDisposed = false;

    /// <summary>
    /// Runs once. Owned objects are disposed and cleared only when disposing is true; base.Dispose
    /// runs on both paths before the flag is set.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!m_bHasBeenDisposed)
      {
        if (disposing)
        {
          // Each item is null-checked separately, so a pair holding only one item still releases
          // that item.
          if (m_RawDataPair != null)
          {
            if (m_RawDataPair.Item1 != null)
              m_RawDataPair.Item1.Dispose();
            if (m_RawDataPair.Item2 != null)
              m_RawDataPair.Item2.Dispose();
            m_RawDataPair = null;
          }
          if (m_DataPair != null)
          {
            if (m_DataPair.Item1 != null)
              m_DataPair.Item1.Dispose();
            if (m_DataPair.Item2 != null)
              m_DataPair.Item2.Dispose();
            m_DataPair = null;
          }
          if (m_CursorInfo != null)
          {
            m_CursorInfo.Dispose();
            m_CursorInfo = null;
          }
          if (m_ZAxisUserLimits != null)
          {
            m_ZAxisUserLimits.Dispose();
            m_ZAxisUserLimits = null;
          }
        }
        base.Dispose(disposing);
        m_bHasBeenDisposed = true;
      }
    }

  }
}
