/*
 * Supplies a Xamarin.Forms resource dictionary whose entries come from companion XAML, compiled
 * ahead of time and hidden from editor completion.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace __XamlGeneratedCode__
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public partial class __Typeaf2236935d4e4437a5c6fb4c01bde767 : ResourceDictionary
    {
        public __Typeaf2236935d4e4437a5c6fb4c01bde767()
        {
            // Loads the XAML-declared resources into this dictionary; without this call it stays
            // empty.
            InitializeComponent();
        }
    }
}
