using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace nsValidatedTextBox
{
    /// <summary>
    /// TextBox that shows the validation error of its binding: a light red background
    /// and the error message as its tooltip while the bound text is not valid.
    /// </summary>
    public class ValidatedTextBox : TextBox
    {
        static readonly Brush ErrorBrush = new SolidColorBrush(Color.FromRgb(255, 200, 200));

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property != Validation.HasErrorProperty)
                return;
            if ((bool)e.NewValue)
            {
                Background = ErrorBrush;
                SetBinding(ToolTipProperty, new Binding("(Validation.Errors)[0].ErrorContent") { RelativeSource = RelativeSource.Self });
            }
            else
            {
                ClearValue(BackgroundProperty);
                ClearValue(ToolTipProperty);
            }
        }
    }
}
