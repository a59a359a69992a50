/*
 * Provides a modal dialog for picking a level, plus a small view model that exposes the level list
 * and the chosen level. The OK button, or a double-click on a list entry while one is selected,
 * sets DialogResult to true, and Cancel sets it to false. The view model raises a change
 * notification on every assignment so bound controls refresh.
 */
using ContamBase.nsLevel;
using System.Collections.Generic;

namespace Contam_Results_Viewer
{
    using MVVMClasses.nsViewModel;
    using System.Windows;

    /// <summary>
    /// Interaction logic for GoToLevelDialog.xaml
    /// </summary>
    public partial class GoToLevelDialog : Window
    {
        public GoToLevelDialog()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click with nothing selected leaves SelectedItem null, so the dialog stays
            // open.
            if (((System.Windows.Controls.ListBox)sender).SelectedItem != null)
                this.DialogResult = true;
        }
    }

    class GoToLevelViewModel : ViewModelBase
    {
        private IEnumerable<ILevel> levels;
        private ILevel selectedLevel;

        public IEnumerable<ILevel> Levels
        {
            get
            {
                return levels;
            }
            set
            {
                levels = value;
                OnPropertyChanged("Levels");
            }
        }

        public ILevel SelectedLevel
        {
            get
            {
                return selectedLevel;
            }
            set
            {
                selectedLevel = value;
                OnPropertyChanged("SelectedLevel");
            }
        }
    }
}
