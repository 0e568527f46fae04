// Stand-in for the host application's framework: its core, which tells plug-ins when a recipe
// is read.
using VcaCLR.DataCore;

namespace Vision
{
  public class Core
  {
    private static readonly Core s_Instance = new Core();

    public delegate void ReadRecipeHandler(DataContainer p_Recipe, string p_sCategory);

    public event ReadRecipeHandler ReadRecipeEvent;

    private Core()
    {
    }

    public static Core Instance()
    {
      return s_Instance;
    }
  }
}
