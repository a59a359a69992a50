/*
 * Code-behind for a modal options window whose buttons either close it with a result or forward to
 * a DisplayOptionsViewModel held in DataContext. Five groups of range controls, for contaminants,
 * density, temperature, airflow and pressure, each have an up, a down and an apply button, and
 * every handler calls the view model method with the matching name. The view model must be set as
 * DataContext before any range button is clicked, because each handler casts it directly.
 */
using MVVMClasses;
using System.Windows;
using System.Windows.Controls;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// Interaction logic for DisplayOptions.xaml
    /// </summary>
    public partial class DisplayOptions : Window
    {
        public DisplayOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog and hands true back to the
        /// caller as that call's return value.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Hands false back from ShowDialog, so the caller can ignore any changes made in the
            // view model.
            this.DialogResult = false;
        }

        /// <summary>
        /// The direct cast throws if DataContext is not a DisplayOptionsViewModel and fails on
        /// null, so every range handler needs the view model to be bound.
        /// </summary>
        private void ContamRangesUpButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).IncrementNumberOfContamRanges();
        }

        private void ContamRangesDownButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).DecrementNumberOfContamRanges();
        }

        private void ApplyContamRangeButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).ApplyContamRange();
        }

        //density
        private void DensityRangesUpButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).IncrementNumberOfDensityRanges();
        }

        /// <summary>
        /// Forwards to the density decrement; limits on the count are left to the view model.
        /// </summary>
        private void DensityRangesDownButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).DecrementNumberOfDensityRanges();
        }

        /// <summary>
        /// Applying is a separate step from changing the count, so the view model decides when the
        /// new density ranges take effect.
        /// </summary>
        private void ApplyDensityRange_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).ApplyDensityRange();
        }

        //temperature
        private void TemperatureRangesUpButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).IncrementNumberOfTemperatureRanges();
        }

        private void TemperatureRangesDownButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).DecrementNumberOfTemperatureRanges();
        }

        private void ApplyTemperatureRange_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).ApplyTemperatureRange();
        }

        //airflow
        private void FlowRangesUpButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).IncrementNumberOfAirflowRanges();
        }

        /// <summary>
        /// Forwards to the airflow decrement, which is paired with the flow up button above.
        /// </summary>
        private void FlowRangesDownButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).DecrementNumberOfAirflowRanges();
        }

        private void ApplyAirflowRange_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).ApplyAirflowRange();
        }

        private void PressureRangesUpButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).IncrementNumberOfPressureRanges();
        }

        private void PressureRangesDownButton_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).DecrementNumberOfPressureRanges();
        }

        /// <summary>
        /// Pressure has no heading comment but follows the same up, down and apply pattern as the
        /// other groups.
        /// </summary>
        private void ApplyPressureRange_Click(object sender, RoutedEventArgs e)
        {
            ((DisplayOptionsViewModel)this.DataContext).ApplyPressureRange();
        }



    }
   
}
