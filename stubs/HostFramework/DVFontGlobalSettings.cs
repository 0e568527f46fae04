// Stand-in for the host application's framework: the font settings shared by all plots.
using System.ComponentModel;

namespace Vca.UI.Plots
{
  public class DVFontGlobalSettings : INotifyPropertyChanged
  {
    private double m_PlotFontSize = 12.0;
    private string m_PlotFontTypeFace = "Segoe UI";

    public static DVFontGlobalSettings Instance { get; } = new DVFontGlobalSettings();

    public event PropertyChangedEventHandler PropertyChanged;

    public double PlotFontSize
    {
      get { return m_PlotFontSize; }
      set
      {
        if (m_PlotFontSize != value)
        {
          m_PlotFontSize = value;
          RaisePropertyChanged("PlotFontSize");
        }
      }
    }

    public string PlotFontTypeFace
    {
      get { return m_PlotFontTypeFace; }
      set
      {
        if (m_PlotFontTypeFace != value)
        {
          m_PlotFontTypeFace = value;
          RaisePropertyChanged("PlotFontTypeFace");
        }
      }
    }

    private void RaisePropertyChanged(string property)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
    }
  }
}
