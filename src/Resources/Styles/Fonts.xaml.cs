/*
 * Code-behind that loads the Fonts resource dictionary markup when constructed.
 */
namespace MimeTor.Resources.Styles;
public partial class Fonts : ResourceDictionary
{
    public Fonts()
    {
        InitializeComponent();
    }
}
