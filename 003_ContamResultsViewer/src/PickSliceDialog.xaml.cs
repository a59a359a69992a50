/*
 * Code-behind for a modal dialog that chooses an X or Y slice. Each radio button enables only its
 * matching group box, and OK or Cancel sets DialogResult, which closes the window and hands the
 * value back to the ShowDialog caller.
 */
using System.Windows;
using System.Windows.Controls;
using ContamBase;
using OpenTK.Graphics.OpenGL;
using MVVMClasses;
using OpenTK;
using ContamBase.nsLevel;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// Interaction logic for PickSliceDialog.xaml
    /// </summary>
    public partial class PickSliceDialog : Window
    {
        public PickSliceDialog()
        {
            InitializeComponent();
        }

        private void rbXSlice_Checked(object sender, RoutedEventArgs e)
        {
            // The group boxes may still be null if this fires while InitializeComponent is loading
            // the XAML, so each one is checked before use.
            if (XSliceGroupBox != null)
                XSliceGroupBox.IsEnabled = true;

            if (YSliceGroupBox != null)
                YSliceGroupBox.IsEnabled = false;
        }

        private void rbYSlice_Checked(object sender, RoutedEventArgs e)
        {
            if (XSliceGroupBox != null)
                XSliceGroupBox.IsEnabled = false;

            if (YSliceGroupBox != null)
                YSliceGroupBox.IsEnabled = true;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
