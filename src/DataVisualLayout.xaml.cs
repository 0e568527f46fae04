/*
 * A WPF user control that forwards bound plot inputs to a ControlHost child, which it builds once
 * mainGrid is ready. The inputs are a pair of 2D data sets, colour intensity data, cursor info,
 * Z-axis user limits, a palette index and a contrast flag. Each property change callback passes
 * the new value on only when a host exists. Until then, On_UIReady pushes the cached values when
 * it creates the host, applies any configuration stored by LoadConfig, and subscribes to the
 * host's PropertyChanged. Contour layout, cross-section position and cursor position reported by
 * the host are copied into the _3DiViewModel DataContext, and OnClosed detaches and disposes both
 * the host and that view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VcaCLR.DataCore;

namespace _3Di
{
    /// <summary>
    /// Interaction logic for DataVisualLayout.xaml
    /// </summary>
    public partial class DataVisualLayout : UserControl
    {
        public DataVisualLayout()
        {
            InitializeComponent();
        }

        #region Dependency Properties

        /// <summary>
        /// The pair reaches the host only when both the pair and its Item1 are non-null; a null
        /// pair or null Item1 is stored in the property but the host is not told of it.
        /// </summary>
        public Tuple<Data2D, Data2D> DataPair
        {
            get { return (Tuple<Data2D, Data2D>)GetValue(DataPairProperty); }
            set { SetValue(DataPairProperty, value); }
        }

        public static readonly DependencyProperty DataPairProperty =
            DependencyProperty.Register("DataPair", typeof(Tuple<Data2D, Data2D>), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDataChanged)));

        /// <summary>
        /// Callback function for DataPair changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The static callback can run before On_UIReady has built the host; the value is then
            // only stored, and On_UIReady pushes it later.
            DataVisualLayout host = obj as DataVisualLayout;
            if (null != host && null != host.ControlHost)
            {
                Tuple<Data2D, Data2D> dataPair = (Tuple<Data2D, Data2D>)args.NewValue;
                if (null != dataPair && null != dataPair.Item1)
                {
                    // The axis location is set before the data, so the host holds it when
                    // SetData2D runs. Without a _3DiViewModel DataContext the data is still
                    // passed, and no axis location is sent.
                    _3DiViewModel vm = host.DataContext as _3DiViewModel;
                    if (null != vm)
                    {
                        host.ControlHost.SetAxisLocation(vm.AxisLocation);
                    }
                    host.ControlHost.SetData2D(dataPair);
                }
            }
        }

        public Data2D PlotColorIntensityData2D
        {
            get { return (Data2D)GetValue(PlotColorIntensityData2DProperty); }
            set { SetValue(PlotColorIntensityData2DProperty, value); }
        }
        /// <summary>
        /// Unlike DataPair, a null value is forwarded too, so clearing this property clears it on
        /// the host.
        /// </summary>
        public static readonly DependencyProperty PlotColorIntensityData2DProperty =
            DependencyProperty.Register("PlotColorIntensityData2D", typeof(Data2D), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnColorDataChanged)));

        /// <summary>
        /// Data Changed Callback Handler
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnColorDataChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataVisualLayout host = obj as DataVisualLayout;
            if (null != host && null != host.ControlHost)
            {
                host.ControlHost.SetColorIntensityData2D((Data2D)args.NewValue);
            }
        }

        public DataContainer CursorInfo
        {
            get { return (DataContainer)GetValue(CursorInfoProperty); }
            set { SetValue(CursorInfoProperty, value); }
        }

        public static readonly DependencyProperty CursorInfoProperty =
            DependencyProperty.Register("CursorInfo", typeof(DataContainer), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCursorsChanged)));

        /// <summary>
        /// Callback to handle cursor position change.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnCursorsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataVisualLayout host = obj as DataVisualLayout;
            if ((null != host) && (null != host.ControlHost))
            {
                // A null value is not forwarded, so clearing CursorInfo (as OnClosed does) leaves
                // the host's last cursor info in place.
                DataContainer cursorInfo = args.NewValue as DataContainer;
                if (null != cursorInfo)
                {
                    host.ControlHost.CursorInfo = cursorInfo;
                }
            }

        }

        public DataContainer ZAxisUserLimits
        {
            get { return (DataContainer)GetValue(ZAxisUserLimitsProperty); }
            set { SetValue(ZAxisUserLimitsProperty, value); }
        }
        public static readonly DependencyProperty ZAxisUserLimitsProperty =
            DependencyProperty.Register("ZAxisUserLimits", typeof(DataContainer), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnZAxisUserLimitsChanged)));
        /// <summary>
        /// Callback function for Z Axis Limits changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnZAxisUserLimitsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataVisualLayout host = obj as DataVisualLayout;
            if (null != host && null != host.ControlHost)
            {
                // As with CursorInfo, null limits are ignored here and the host keeps its previous
                // limits.
                DataContainer userLimits = args.NewValue as DataContainer;
                if (null != userLimits)
                {
                    host.ControlHost.ZAxisUserLimits = userLimits;
                }
            }
        }

        public int PaletteIndex
        {
            get { return (int)GetValue(PaletteIndexProperty); }
            set { SetValue(PaletteIndexProperty, value); }
        }
        /// <summary>
        /// The default of 1 is what a new host receives from On_UIReady if the property is never
        /// set.
        /// </summary>
        public static readonly DependencyProperty PaletteIndexProperty =
            DependencyProperty.Register("PaletteIndex", typeof(int), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(1, new PropertyChangedCallback(OnPaletteIndexChanged)));
        /// <summary>
        /// Callback function for palette type changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnPaletteIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataVisualLayout host = obj as DataVisualLayout;
            if (null != host && null != host.ControlHost)
            {
                // Inside the callback the property already holds the new value, so reading
                // host.PaletteIndex gives the same result as args.NewValue.
                host.ControlHost.PaletteIndex = host.PaletteIndex;
            }
        }

        public bool MaxContrast
        {
            get { return (bool)GetValue(MaxContrastProperty); }
            set { SetValue(MaxContrastProperty, value); }
        }
        /// <summary>
        /// Default false is pushed to a new host by On_UIReady unless the property was set first.
        /// </summary>
        public static readonly DependencyProperty MaxContrastProperty =
            DependencyProperty.Register("MaxContrast", typeof(bool), typeof(DataVisualLayout),
            new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnMaxContrastChanged)));
        /// <summary>
        /// Callback function for max contrast changed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        public static void OnMaxContrastChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DataVisualLayout host = obj as DataVisualLayout;
            if (null != host && null != host.ControlHost)
            {
                host.ControlHost.MaxContrast = host.MaxContrast;
            }
        }

        #endregion //Dependency Properties

        #region Private Declaration

        /// <summary>
        /// Backing field for ControlHost; the size, reset, load and store methods read it directly
        /// rather than through the property.
        /// </summary>
        private ControlHost m_ControlHost;
        /// <summary>
        /// Internal Variables
        /// </summary>
        internal ControlHost ControlHost
        {
            get { return m_ControlHost; }
            set
            {
                // Assigning the same reference is a no-op; the setter has no other side effects.
                if (this.m_ControlHost == value)
                {
                    return;
                }
                this.m_ControlHost = value;
            }
        }

        #endregion

        #region Additional Membership Functions

        /// <summary>
        /// Release Resource on Logical Tree Closed.
        /// </summary>
        public void OnClosed()
        {
            // Clearing these runs their callbacks while the host still exists, but each of the
            // three skips null values, so nothing is sent to the host before it is disposed.
            this.DataPair = null;
            this.CursorInfo = null;
            this.ZAxisUserLimits = null;
            if (null != this.ControlHost)
            {
                // The host is removed from mainGrid and unsubscribed before it is disposed, so a
                // later load builds its new host alone.
                mainGrid.Children.Remove(this.ControlHost);
                this.ControlHost.PropertyChanged -= ControlHost_PropertyChanged;
                this.ControlHost.Dispose();
                this.ControlHost = null;
            }
            // Drops any settings stored while no host existed, so they are not applied to a host
            // built after a later load.
            this.ExternalSettings = null;
            // The view model is disposed here, and DataContext is cleared so later
            // ControlHost_PropertyChanged calls find no view model.
            _3DiViewModel shellDataContext = this.DataContext as _3DiViewModel;
            if (null != shellDataContext)
            {
                shellDataContext.Dispose();
                shellDataContext = null;
                this.DataContext = null;
            }
        }

        /// <summary>
        /// User Interface Ready
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void On_UIReady(object sender, EventArgs e)
        {
            // A host is built only when none exists; further calls do nothing until OnClosed has
            // cleared it.
            if (null == this.ControlHost)
            {
                // The host starts at mainGrid's current actual size, passed as height then width;
                // later resizes reach it through mainGrid_SizeChanged.
                this.ControlHost = new ControlHost(mainGrid.ActualHeight, mainGrid.ActualWidth);
                if ((null != this.ControlHost) && (null != ExternalSettings))
                {
                    // Settings from LoadConfig are applied before the host joins mainGrid and
                    // before any data is pushed, then dropped so they apply once.
                    this.ControlHost.LoadConfig(this.ExternalSettings);
                    this.ExternalSettings = null;   // no longer need
                }
                mainGrid.Children.Add(this.ControlHost);
                // Cached values are pushed and PropertyChanged is subscribed on every first load.
                // Only the data pair waits for a non-null Item1; if DataPair is set later, the host
                // gets it through OnDataChanged.
                // The colour intensity data is passed before SetData2D, so the host already holds
                // it when the surface data arrives.
                if (null != this.PlotColorIntensityData2D)
                {
                    this.ControlHost.SetColorIntensityData2D(this.PlotColorIntensityData2D);
                }
                if (null != this.DataPair && null != this.DataPair.Item1)
                {
                    this.ControlHost.SetData2D(this.DataPair);
                }
                // These four are assigned even when the property is null, unlike their change
                // callbacks, which skip a null CursorInfo or ZAxisUserLimits.
                this.ControlHost.CursorInfo = this.CursorInfo;
                this.ControlHost.ZAxisUserLimits = this.ZAxisUserLimits;
                this.ControlHost.PaletteIndex = this.PaletteIndex;
                this.ControlHost.MaxContrast = this.MaxContrast;
                // Subscribing last means any PropertyChanged the host raises during the pushes
                // above is not relayed to the view model.
                this.ControlHost.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ControlHost_PropertyChanged);
            }

        }

        /// <summary>
        /// Callback handler for retriving control parameters on change in 3Di
        /// e.g Contour Layout, CrossSectionPosition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ControlHost_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The view model is looked up on every event, so a replaced DataContext is the one
            // updated. Property names other than the three cases are ignored.
            _3DiViewModel vm = this.DataContext as _3DiViewModel;
            switch (e.PropertyName)
            {
                case "ContourLayout":
                    if (null != vm)
                    {
                        vm.ContourLayout = this.ControlHost.ContourLayout;
                    }
                    break;
                case "CrossSectionPosition":
                    if (null != vm)
                    {
                        vm.CrossSectionPosition = this.ControlHost.CrossSectionPosition;
                    }
                    break;
                case "CursorPosition":
                    if (null != vm)
                    {
                        vm.CursorPosition = this.ControlHost.CursorPosition;
                    }
                    break;
            }
        }

        /// <summary>
        /// Size Changed Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Before the host exists, resizes are ignored; On_UIReady takes the grid's size when
            // it creates the host.
            if (null != m_ControlHost)
            {
                m_ControlHost.Height = e.NewSize.Height;
                m_ControlHost.Width = e.NewSize.Width;
            }
        }

        /// <summary>
        /// Call User Control Reset Config
        /// </summary>
        public virtual void ResetConfig()
        {
            // Without a host nothing happens, and unlike LoadConfig nothing is kept for later.
            if (null != m_ControlHost)
            {
                m_ControlHost.ResetConfig();
            }
        }

        /// <summary>
        /// Call User Control Load Config
        /// </summary>
        /// <param name="op_Config">Container for Configuration Settings</param>
        public virtual void LoadConfig(DataContainer op_Config)
        {
            // Without a host the settings wait in ExternalSettings for On_UIReady. A second call
            // before then replaces the first, so only the latest container is applied.
            if (null != m_ControlHost)
            {
                m_ControlHost.LoadConfig(op_Config);
            }
            else
            {
                this.ExternalSettings = op_Config;
            }
        }

        /// <summary>
        /// Call User Control Store Config
        /// </summary>
        /// <param name="op_Config">Container for Configuration Settings</param>
        public virtual void StoreConfig(DataContainer op_Config)
        {
            // Without a host op_Config is left as passed in, even if settings are waiting in
            // ExternalSettings.
            if (null != m_ControlHost)
            {
                m_ControlHost.StoreConfig(op_Config);
            }

        }

        /// <summary>
        /// Holds settings from LoadConfig until a host exists; On_UIReady clears it after applying
        /// them, and OnClosed clears it too.
        /// </summary>
        private DataContainer ExternalSettings;

        #endregion

    }
}
