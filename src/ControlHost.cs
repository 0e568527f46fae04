/*
 * Hosts a native 3D surface renderer (Surface3DVisualization) inside WPF as an HwndHost. The
 * constructor loads the renderer's plugin assembly and subscribes to input, size, visibility,
 * recipe and font events. BuildWindowCore then creates an outer static child window for WPF, an
 * inner one for the renderer, and the renderer itself. Until that point, setters and data methods
 * only store their values in fields, and BuildWindowCore replays them once the renderer exists.
 * After that, the same members forward straight to the renderer, renderer notifications are
 * relayed as this control's PropertyChanged, keys and resizes go to the inner window, and GetImage
 * draws the renderer into a bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using DataVisualization;
using DataVisualization.ImageGenerator;
using VcaCLR.DataCore;
using Vision;
using Vision.DataVisualizationManager;

namespace _3Di
{
  public class ControlHost : HwndHost, IImageGenerator, INotifyPropertyChanged, IWeakEventListener
  {
    /// <summary>
    /// Win32 style flags, the child IDs passed as hMenu to CreateWindowEx, message codes and the
    /// ShowWindow command used with the user32 imports below.
    /// </summary>
    internal const int WS_CHILD = 0x40000000;
    internal const int WS_VISIBLE = 0x10000000;
    internal const int HOST_ID = 0x00000002;
    internal const int CONTROL_ID = 0x00000001;
    internal const int WM_SIZE = 0x0005;
    internal const int SW_SHOW = 5;
    internal const int WM_KEYDOWN = 0x0100;
    internal const int WM_KEYUP = 0x0101;

    /// <summary>
    /// BuildWindowCore passes 0 for pvParam, which is marshalled AsAny.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr CreateWindowEx(int dwExStyle, string lpszClassName,
      string lpszWindowName, int style, int x, int y,
      int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInst, [MarshalAs(UnmanagedType.AsAny)] object pvParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern uint RegisterWindowMessage(string lpString);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern bool DestroyWindow(IntPtr hwnd);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern int SendMessage(IntPtr hwnd, int msg,
      IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// The key handlers bind to this overload because their wParam is an int, and their null lParam
    /// is sent as a zero pointer.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern int SendMessage(IntPtr hwnd, int msg,
      int wParam, [MarshalAs(UnmanagedType.LPWStr)]StringBuilder lParam);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern IntPtr SendMessage(IntPtr hwnd, int msg,
      IntPtr wParam, String lParam);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern bool MoveWindow(IntPtr hwnd, int x, int y,
      int nWidth, int nHeight, bool bRepaint);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    internal static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

    /// <summary>
    /// Constructor size truncated to whole pixels; read only when BuildWindowCore creates both
    /// windows.
    /// </summary>
    private int hostHeight, hostWidth;
    /// <summary>
    /// Inner child window the renderer draws on and that receives forwarded keys and resizes; zero
    /// before BuildWindowCore and after Dispose.
    /// </summary>
    IntPtr hwndControl = IntPtr.Zero;
    /// <summary>
    /// Outer window handed to WPF as the hosted handle and parent of hwndControl.
    /// </summary>
    IntPtr hwndHost = IntPtr.Zero;
    /// <summary>
    /// Last data passed in through SetData2D and SetColorIntensityData2D, kept so BuildWindowCore
    /// can hand it to a renderer created later.
    /// </summary>
    private Data2D m_Data2D, m_IntensityData2D, m_ColorIntensityData2D;
    private DataContainer m_CursorInfo;
    private bool m_bMaxContrast = false;
    private int m_iPaletteIndex = 1;
    /// <summary>
    /// Null before BuildWindowCore and after Dispose. The ContourLayout, CrossSectionPosition and
    /// CursorPosition getters read it without a check, so they need a built window.
    /// </summary>
    private Surface3DVisualization m_Visualization;
    private DataContainer m_ZAxisUserLimits;
    /// <summary>
    /// Set only on the disposing path, so a finalizer run never marks the object disposed.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// Starts with an empty handler so RaisePropertyChanged can invoke it without a null check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = (e, i) => { };

    private ControlHost()
    {
    }

    /// <summary>
    /// Loads the plugin by path and then loads it again by full name. During that second load,
    /// CurrentDomain_AssemblyResolve supplies the already-loaded copy if normal probing cannot find
    /// it. The handler is removed in finally, so it affects only this one call.
    /// </summary>
    public ControlHost(double height, double width)
    {
      hostHeight = (int)height;
      hostWidth = (int)width;

      string pluginPath = AppDomain.CurrentDomain.BaseDirectory + @"\Plugins\VisualizationObjects\Surface3DVisualization.dll";
      Assembly a = Assembly.LoadFrom(pluginPath);

      ResolveEventHandler resolveEvent = new ResolveEventHandler(CurrentDomain_AssemblyResolve);
      AppDomain.CurrentDomain.AssemblyResolve += resolveEvent;
      try
      {
        Assembly.Load(a.FullName);
      }
      finally
      {
        AppDomain.CurrentDomain.AssemblyResolve -= resolveEvent;
      }
      // Core.Instance() keeps this object reachable through the recipe handler until Dispose
      // removes it, together with the other handlers added here.
      this.KeyDown += ControlHost_KeyDown;
      this.KeyUp += ControlHost_KeyUp;
      this.SizeChanged += ControlHost_SizeChanged;
      Core.Instance().ReadRecipeEvent += new Core.ReadRecipeHandler(ControlHost_ReadRecipeEvent);
      this.IsVisibleChanged += ControlHost_IsVisibleChanged;
      if(m_Visualization != null)
        m_Visualization.FontSize = Vca.UI.Plots.DVFontGlobalSettings.Instance.PlotFontSize;
      // Weak listeners do not keep this object alive; the changes arrive in ReceiveWeakEvent,
      // which acts only on PlotFontSize.
      PropertyChangedEventManager.AddListener(Vca.UI.Plots.DVFontGlobalSettings.Instance, this, "PlotFontSize");
      PropertyChangedEventManager.AddListener(Vca.UI.Plots.DVFontGlobalSettings.Instance, this, "PlotFontTypeFace");
    }

    /// <summary>
    /// Dispose(false) skips the dispatcher cleanup and only calls the base.
    /// </summary>
    ~ControlHost()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// Change callback of CombinedPlotModeProperty; because the property inherits, a value set on
    /// an ancestor also arrives here. Before the renderer exists the change is dropped, and
    /// BuildWindowCore reads the current value instead.
    /// </summary>
    public static void OnCombinedPlotMode(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
      var controlHost = obj as ControlHost;
      if (controlHost != null && controlHost.m_Visualization != null)
        controlHost.m_Visualization.SetProperty("CombinedPlotMode", controlHost.CombinedPlotMode);
    }

    /// <summary>
    /// Get or set the CombinedPlotMode value.
    /// </summary>
    public bool CombinedPlotMode
    {
      get { return (bool)GetValue(CombinedPlotModeProperty); }
      set { SetValue(CombinedPlotModeProperty, value); }
    }

    /// <summary>
    /// Data Visualization internal ContourLayout property
    /// </summary>
    public int ContourLayout
    {
      // Read directly from the renderer; bindings re-read it when m_Visualization_PropertyChanged
      // raises ContourLayout.
      get { return m_Visualization.ContourLayout; }
    }
    /// <summary>
    /// Data Visualization internal CrossSectionPosition property
    /// </summary>
    public DataContainer CrossSectionPosition
    {
      // Re-read by bindings when the renderer reports CrossSectionInfo.
      get { return m_Visualization.CrossSectionPosition; }
    }
    /// <summary>
    /// Data Visualization internal CursorPosition property
    /// </summary>
    public DataContainer CursorPosition
    {
      // Re-read by bindings when the renderer reports CursorPositionChanged.
      get { return m_Visualization.CursorPosition; }
    }
    /// <summary>
    /// Data Visualization internal CursorInfo property
    /// </summary>
    public DataContainer CursorInfo
    {
      get
      {
        return m_CursorInfo;
      }
      set
      {
        // An equal value is ignored; unlike MaxContrast and PaletteIndex, this setter raises no
        // PropertyChanged.
        if (value != m_CursorInfo)
        {
          m_CursorInfo = value;
          if (m_Visualization != null)
          {
            m_Visualization.SetProperty("CursorInfo", m_CursorInfo);
          }
        }
      }
    }
    /// <summary>
    /// Config received by LoadConfig before the renderer exists; BuildWindowCore loads it once and
    /// clears it.
    /// </summary>
    private DataContainer ExternalSettings { get; set; }
    /// <summary>
    /// Returns the inner renderer window, not the outer handle given to WPF.
    /// </summary>
    public IntPtr hwndHostControl
    {
      get
      {
        return hwndControl;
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
        // Without a renderer, the value waits for BuildWindowCore; PropertyChanged is raised in
        // both cases.
        if (m_bMaxContrast != value)
        {
          m_bMaxContrast = value;
          if (m_Visualization != null)
          {
            m_Visualization.SetProperty("MaxContrast", m_bMaxContrast);
          }
          RaisePropertyChanged("MaxContrast");
        }
      }
    }

    public int PaletteIndex
    {
      get { return m_iPaletteIndex; }
      set
      {
        // Same flow as MaxContrast: stored, forwarded when a renderer exists, then announced.
        if (m_iPaletteIndex != value)
        {
          m_iPaletteIndex = value;
          if (m_Visualization != null)
          {
            m_Visualization.SetProperty("PaletteIndex", m_iPaletteIndex);
          }
          RaisePropertyChanged("PaletteIndex");
        }
      }
    }

    public Surface3DVisualization Visualization
    {
      get { return m_Visualization; }
    }

    public DataContainer ZAxisUserLimits
    {
      get { return m_ZAxisUserLimits; }
      // If no renderer exists yet, the value is only stored. BuildWindowCore applies it later.
      set
      {
        if (m_ZAxisUserLimits != value)
        {
          m_ZAxisUserLimits = value;
          if (m_Visualization != null)
          {
            m_Visualization.SetProperty("ZAxisUserLimits", m_ZAxisUserLimits);
          }
        }
      }
    }

    /// <summary>
    /// Keeps the renderer's IsVisible in step with WPF visibility after creation; BuildWindowCore
    /// sets the initial value from Visibility.
    /// </summary>
    private void ControlHost_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (m_Visualization != null)
      {
        m_Visualization.IsVisible = (bool)e.NewValue;
      }
      return;
    }

    /// <summary>
    /// Each recipe read by Core resets the renderer; the recipe and category arguments are not
    /// used.
    /// </summary>
    void ControlHost_ReadRecipeEvent(DataContainer p_Recipe, string p_sCategory)
    {
      if (m_Visualization != null)
      {
        m_Visualization.ResetRenderer();
      }
      return;
    }

    /// <summary>
    /// Resizes only the inner window to fill the new size, truncating fractions (300.7 wide becomes
    /// 300). hwndControl is created without WS_VISIBLE, and ShowWindow here shows it once a size
    /// change arrives.
    /// </summary>
    void ControlHost_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      MoveWindow(hwndControl, 0, 0,
         (Int32)(e.NewSize.Width),
         (Int32)(e.NewSize.Height),
         true);
      ShowWindow(hwndControl, SW_SHOW);
    }

    /// <summary>
    /// Converts the WPF key to a Win32 virtual-key code and sends it synchronously to the inner
    /// window as WM_KEYDOWN. Marking the event handled stops WPF from routing it further.
    /// </summary>
    private void ControlHost_KeyDown(object sender, KeyEventArgs e)
    {
      int wParam = KeyInterop.VirtualKeyFromKey(e.Key);
      e.Handled = true;
      SendMessage(hwndControl, WM_KEYDOWN, wParam, null);
    }


    /// <summary>
    /// Mirror of ControlHost_KeyDown, sending WM_KEYUP.
    /// </summary>
    private void ControlHost_KeyUp(object sender, KeyEventArgs e)
    {
      int wParam = KeyInterop.VirtualKeyFromKey(e.Key);
      e.Handled = true;
      SendMessage(hwndControl, WM_KEYUP, wParam, null);
    }

    /// <summary>
    /// Returns the loaded assembly whose full name matches the requested name exactly (ordinal
    /// string comparison), or null so that resolution fails as usual.
    /// </summary>
    private Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
    {
      Assembly result = null;
      foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        if (asm.FullName.Equals(args.Name))
        {
          result = asm;
          break;
        }
      }
      return result;
    }

    #region IImageGenerator member
    /// <summary>
    /// Uses 96 dpi on both axes.
    /// </summary>
    public Bitmap GetImage(double width, double height)
    {
      return GetImage(width, height, 96.0, 96.0);
    }

    /// <summary>
    /// Draws the renderer into a white 32-bpp bitmap; without a renderer the result is plain white.
    /// The dpi values only set resolution metadata, so 400×300 at 300 dpi is still 400×300 pixels.
    /// Any exception, such as a zero size rejected by the Bitmap constructor, is shown in a message
    /// box and null is returned, so callers must handle null.
    /// </summary>
    public Bitmap GetImage(double width, double height, double dResolutionX, double dResolutionY)
    {
      try
      {
        int iCntrlWidth = (int)width;
        int iCntrlHeight = (int)height;

        Bitmap finalImage = new Bitmap(iCntrlWidth, iCntrlHeight, PixelFormat.Format32bppRgb);
        finalImage.SetResolution((float)dResolutionX, (float)dResolutionY);
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(finalImage))
        {
          g.Clear(System.Drawing.Color.White);

          if (m_Visualization != null)
          {
            // The HDC must be released before the Graphics is used again. If WriteToDC throws,
            // disposing the Graphics releases it.
            m_Visualization.WriteToDC(g.GetHdc(), (int)width, (int)height);
            g.ReleaseHdc();
          }
        }

        return finalImage;
      }
      catch (Exception e)
      {
        System.Windows.MessageBox.Show(e.Message, "Data Visualization Error", MessageBoxButton.OK, MessageBoxImage.Error);
        return null;
      }
    }
    #endregion

    /// <summary>
    /// Ignored when no renderer exists; unlike the other settings, the value is not stored for
    /// BuildWindowCore.
    /// </summary>
    public void SetAxisLocation(System.Windows.Point axisLocation)
    {
      if (m_Visualization != null)
      {
        m_Visualization.AxisLocation = axisLocation;
      }
    }

    /// <summary>
    /// dataPair must not be null. Both items are stored even without a renderer, but the pair is
    /// forwarded only when Item1 is non-null; otherwise nothing is sent.
    /// </summary>
    public void SetData2D(Tuple<Data2D, Data2D> dataPair)
    {
      m_Data2D = dataPair.Item1;
      m_IntensityData2D = dataPair.Item2;
      if (m_Visualization != null && null != m_Data2D)
      {
        m_Visualization.ImageDataPair = dataPair;
      }
      return;
    }

    /// <summary>
    /// Forwards null as well, unlike SetData2D.
    /// </summary>
    public void SetColorIntensityData2D(Data2D p_ColorIntensityData2D)
    {
      m_ColorIntensityData2D = p_ColorIntensityData2D;
      if(m_Visualization != null)
        m_Visualization.ColorIntensityData = m_ColorIntensityData2D;
    }
    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // The cleanup runs once and only when disposing is true, while base.Dispose is reached on
      // every call.
      if (!disposed && disposing)
      {
        // Runs on the dispatcher because the handlers, windows and renderer belong to the UI
        // thread. The finalizer path skips it, so it never waits on the UI thread.
        Vca.NET.ThreadingHelper.DispatcherInvoke(() =>
        {
          this.KeyDown -= ControlHost_KeyDown;
          this.KeyUp -= ControlHost_KeyUp;
          this.SizeChanged -= ControlHost_SizeChanged;
          // A new delegate for the same method and target compares equal, so this removes the
          // constructor's subscription.
          Core.Instance().ReadRecipeEvent -= new Core.ReadRecipeHandler(ControlHost_ReadRecipeEvent);
          this.IsVisibleChanged -= ControlHost_IsVisibleChanged;
          if (m_Visualization != null)
            m_Visualization.ResetRenderer();
          // The inner window is destroyed before its parent. Zeroing both handles makes later
          // MoveWindow and SendMessage calls target no window.
          DestroyWindow(hwndControl);
          hwndControl = IntPtr.Zero;
          DestroyWindow(hwndHost);
          hwndHost = IntPtr.Zero;
          ExternalSettings = null;
          m_Data2D = null;
          m_IntensityData2D = null;
          m_ColorIntensityData2D = null;
          m_Visualization = null;
          m_CursorInfo = null;
          m_ZAxisUserLimits = null;
        });
        // Later Dispose(true) calls skip the cleanup block.
        disposed = true;
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Invoked when Windows message is received to allocate a Window for this hosted HWND.
    /// </summary>
    /// <param name="hwndParent">Parent window provided by WPF.</param>
    /// <returns>Allocated window handle, or null if not successful.</returns>
    protected override HandleRef BuildWindowCore(HandleRef hwndParent)
    {
      // The outer static window is a visible child of the WPF parent with HOST_ID as its child ID.
      // WPF positions this window.
      hwndHost = ControlHost.CreateWindowEx(0, "static", " ",
                WS_CHILD | WS_VISIBLE,
                0, 0, hostWidth, hostHeight,
                hwndParent.Handle,
                (IntPtr)HOST_ID,
                IntPtr.Zero,
                0);

      // The inner window is a child of hwndHost with the same starting size, created hidden; the
      // renderer is built on it.
      hwndControl = ControlHost.CreateWindowEx(0, "static", " ",
                WS_CHILD, 0, 0, hostWidth, hostHeight,
                hwndHost, (IntPtr)CONTROL_ID, IntPtr.Zero, 0);

      // Once the renderer exists, every value stored earlier is replayed, with LoadConfig applied
      // before the individual properties.
      m_Visualization = new Surface3DVisualization(hwndControl);
      if (m_Visualization != null)
      {
        if (null != ExternalSettings)
        {
          m_Visualization.LoadConfig(ExternalSettings);
          // Cleared so the same config is not loaded again.
          ExternalSettings = null;
        }
        if (Visibility == Visibility.Visible)
        {
          m_Visualization.IsVisible = true;
        }
        else
        {
          m_Visualization.IsVisible = false;
        }
        m_Visualization.FontSize = Vca.UI.Plots.DVFontGlobalSettings.Instance.PlotFontSize;

        // The pair is rebuilt from the stored fields, and like SetData2D it is sent only when the
        // first item is non-null.
        if (null != m_Data2D)
        {
          m_Visualization.ImageDataPair = new Tuple<Data2D, Data2D>(m_Data2D, m_IntensityData2D);
        }
        m_Visualization.CombinedPlotMode = this.CombinedPlotMode;
        m_Visualization.ColorIntensityData = m_ColorIntensityData2D;
        if (null != m_CursorInfo)
          m_Visualization.SetProperty("CursorInfo", m_CursorInfo);
        if (null != m_ZAxisUserLimits)
          m_Visualization.SetProperty("ZAxisUserLimits", m_ZAxisUserLimits);
        // Always sent, so the defaults reach the renderer even if these properties were never set.
        m_Visualization.SetProperty("PaletteIndex", m_iPaletteIndex);
        m_Visualization.SetProperty("MaxContrast", m_bMaxContrast);
        // Subscribed after the replay, so notifications the renderer raises during the setup above
        // are not relayed.
        m_Visualization.PropertyChanged += m_Visualization_PropertyChanged;
      }

      // DestroyWindowCore later receives this outer handle.
      return new HandleRef(this, hwndHost);
    }

    /// <summary>
    /// Maps renderer notification names to this control's property names, so CrossSectionInfo
    /// becomes CrossSectionPosition; other names are not relayed.
    /// </summary>
    void m_Visualization_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "ContourLayout")
      {
        RaisePropertyChanged("ContourLayout");
      }
      else if (e.PropertyName == "CrossSectionInfo")
      {
        RaisePropertyChanged("CrossSectionPosition");
      }
      else if (e.PropertyName == "CursorPositionChanged")
      {
        RaisePropertyChanged("CursorPosition");
      }
    }

    /// <summary>
    /// Invoked when the window has focus and a message is available.
    /// </summary>
    /// <param name="hwnd">Window handle.</param>
    /// <param name="msg">Message ID.</param>
    /// <param name="wParam">Message-specific information.</param>
    /// <param name="lParam">Message-specific information.</param>
    /// <param name="handled">Flag to receive indicator of whether the message was handled.
    /// Set to true if the message was handled; otherwise, false.</param>
    /// <returns>Value that is returned to Windows if the message was handled.</returns>
    protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // Nothing is intercepted; leaving handled false lets each message go on to default
      // processing.
      handled = false;
      return IntPtr.Zero;
    }

    /// <summary>
    /// Invoked when Windows message is received to destroy the window for the hosted HWND.
    /// </summary>
    /// <param name="hwnd">Window handle to destroy.</param>
    protected override void DestroyWindowCore(HandleRef hwnd)
    {
      // Destroy the window
      ControlHost.DestroyWindow(hwnd.Handle);
      return;
    }

    #region IDataVisualization Interface implementation

    /// <summary>
    /// Load Data Visualization configuration.
    /// </summary>
    /// <param name="p_Config"></param>
    public virtual void LoadConfig(DataContainer p_Config)
    {
      // Before the renderer exists, only the latest config is kept, and BuildWindowCore loads it.
      if (m_Visualization != null)
        m_Visualization.LoadConfig(p_Config);
      else
      {
        ExternalSettings = p_Config;
      }
    }

    /// <summary>
    /// Reset a Data Visualization control back to a default state.
    /// </summary>
    public virtual void ResetConfig()
    {
      // Does nothing before BuildWindowCore; a config held in ExternalSettings is still loaded
      // then.
      if (m_Visualization != null)
        m_Visualization.ResetConfig();
    }

    /// <summary>
    /// Store Data Visualization configuration.
    /// </summary>
    /// <param name="op_Config"></param>
    public virtual void StoreConfig(DataContainer op_Config)
    {
      // op_Config is left unchanged when no renderer exists.
      if (m_Visualization != null)
        m_Visualization.StoreConfig(op_Config);
    }
    #endregion

    #region IWeakEventListener Members

    /// <summary>
    /// Re-reads the global font size on the dispatcher instead of taking it from the event args,
    /// and drops the change if the renderer has gone. Returns true for every event, including ones
    /// it ignores.
    /// </summary>
    public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      if (managerType == typeof(PropertyChangedEventManager))
      {
        PropertyChangedEventArgs args = e as PropertyChangedEventArgs;
        switch (args.PropertyName)
        {
          case "PlotFontSize":
            Vca.NET.ThreadingHelper.DispatcherInvoke(() =>
            {
              if (m_Visualization != null)
                m_Visualization.FontSize = Vca.UI.Plots.DVFontGlobalSettings.Instance.PlotFontSize;
            });
            break;
        }
      }
      return true;
    }

    #endregion

    #region INotifyPropertyChanged Members

    private void RaisePropertyChanged(string property)
    {
      PropertyChanged(this, new PropertyChangedEventArgs(property));
    }

    #endregion

    /// <summary>
    /// Adds this type as an owner of the base view's dependency property, with default false and
    /// Inherits, so a value set on an ancestor flows down; OnCombinedPlotMode forwards each change.
    /// </summary>
    public static readonly DependencyProperty CombinedPlotModeProperty =
    BaseDataVisualizationView.CombinedPlotModeProperty.AddOwner(
    typeof(ControlHost),
    new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnCombinedPlotMode));
  }
}
