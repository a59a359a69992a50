using System.Windows.Controls;
using System.Windows.Data;
using nsValidationClasses;

namespace CFD0_Editor.Boundaries
    {
    /// <summary>
    /// Binds the text boxes of the boundary pages to their values
    /// </summary>
    internal static class PageBinding
        {
        /// Two-way binding of a text box to a double of source, checked while typing
        internal static void Bind(TextBox edt, object source, string path)
            {
            Binding b = new Binding(path);
            b.Source = source;
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edt.SetBinding(TextBox.TextProperty, b);
            }
        }
    }
