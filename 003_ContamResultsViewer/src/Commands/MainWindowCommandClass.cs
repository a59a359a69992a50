using System.Windows.Input;

namespace Contam_Results_Viewer.Commands
{
    public static class MainWindowCommandClass
    {

        #region Property commZoomIn
        /// <summary>
        /// Gets the CommZoomIn property. This indicates that user wants to zoom in
        /// </summary>
        public static RoutedUICommand commZoomIn { get; private set; }
        #endregion

        #region Property commZoomOut
        /// <summary>
        /// Gets the CommZoomOut property. This indicates that user wants to zoom out
        /// </summary>
        public static RoutedUICommand commZoomOut { get; private set; }
        #endregion

        #region Property commDisplayConcentration
        /// <summary>
        /// Gets the CommDisplayConcentration property. This indicates that user wants to compute and 
        /// display tracer gas concentrations
        /// </summary>
        public static RoutedUICommand commDisplayConcentration { get; private set; }
        #endregion

        #region Property commDisplayPressure
        /// <summary>
        /// Gets the commDisplayPressure property. This indicates that user wants to 
        /// display pressures
        /// </summary>
        public static RoutedUICommand commDisplayPressure { get; private set; }
        #endregion

        #region Property commDisplayTemperature
        /// <summary>
        /// Gets the commDisplayTemperature property. This indicates that user wants to 
        /// display temperatures
        /// </summary>
        public static RoutedUICommand commDisplayTemperature { get; private set; }
        #endregion

        #region Property commDisplayDensity
        /// <summary>
        /// Gets the CommDisplayDensity property. This indicates that user wants to 
        /// display airborne density
        /// </summary>
        public static RoutedUICommand commDisplayDensity { get; private set; }
        #endregion

        #region Property commNextTimestep
        /// <summary>
        /// Gets the CommNextTimestep property. This indicates that user wants to skip
        /// to the next timestep
        /// </summary>
        public static RoutedUICommand commNextTimestep { get; private set; }
        #endregion

        #region Property commPreviousTimestep
        /// <summary>
        /// Gets the CommPreviousTimestep property. This indicates that user wants to 
        /// skip to the previous timestep
        /// </summary>
        public static RoutedUICommand commPreviousTimestep { get; private set; }
        #endregion

        #region Property commPlay
        /// <summary>
        /// Gets the CommPlay property. This indicates that user wants to play the animation
        /// </summary>
        public static RoutedUICommand commPlay { get; private set; }
        #endregion

        #region Property commStop
        /// <summary>
        /// Gets the CommStop property. This indicates that user wants to stop the animation
        /// </summary>
        public static RoutedUICommand commStop { get; private set; }
        #endregion

        #region Property commTogglePaths
        /// <summary>
        /// Gets the CommTogglePaths property. This indicates that user wants to toggle the
        /// display of path airflows
        /// </summary>
        public static RoutedUICommand commTogglePaths { get; private set; }
        #endregion

        #region Property commToggleDucts
        /// <summary>
        /// Gets the CommToggleDucts property. This indicates that user wants to toggle the
        /// display of duct airflows
        /// </summary>
        public static RoutedUICommand commToggleDucts { get; private set; }
        #endregion

        #region Property commToggleTerminals
        /// <summary>
        /// Gets the CommToggleTerminals property. This indicates that user wants to toggle the
        /// display of terminal airflows
        /// </summary>
        public static RoutedUICommand commToggleTerminals { get; private set; }
        #endregion

        #region Property commLevelUp
        /// <summary>
        /// Gets the CommLevelUp property. This indicates that user wants to change the view to
        /// display one level above the current level.
        /// </summary>
        public static RoutedUICommand commLevelUp { get; private set; }
        #endregion

        #region Property commLevelDown
        /// <summary>
        /// Gets the CommLevelDown property. This indicates that user wants to change the view to
        /// display one level below the current level.
        /// </summary>
        public static RoutedUICommand commLevelDown { get; private set; }
        #endregion

        static MainWindowCommandClass()
        {
            // Initialize the command
            InputGestureCollection inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.OemPlus, ModifierKeys.Control));
            commZoomIn = new RoutedUICommand("Zoom In", "Zoom In", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.OemMinus, ModifierKeys.Control));
            commZoomOut = new RoutedUICommand("Zoom Out", "Zoom Out", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.C, ModifierKeys.Control));
            commDisplayConcentration = new RoutedUICommand("Display Concentration", 
                "Display Concentration", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.R, ModifierKeys.Control));
            commDisplayPressure = new RoutedUICommand("Display Pressure",
                "Display Pressure", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.T, ModifierKeys.Control));
            commDisplayTemperature = new RoutedUICommand("Display Temperature", 
                "Display Temperature", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.D, ModifierKeys.Control));
            commDisplayDensity = new RoutedUICommand("Display Density", 
                "Display Density", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Left, ModifierKeys.None));
            commPreviousTimestep = new RoutedUICommand("PreviousTimestep", "PreviousTimeStep", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Right, ModifierKeys.None));
            commNextTimestep = new RoutedUICommand("NextTimestep", "NextTimestep", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.P, ModifierKeys.Control));
            commPlay = new RoutedUICommand("Play or Pause", "Play or Pause", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.S, ModifierKeys.Control));
            commStop = new RoutedUICommand("Stop", "Stop", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.U, ModifierKeys.Control));
            commToggleDucts = new RoutedUICommand("Show Duct Airflows", "Show Duct Airflows", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.E, ModifierKeys.Control));
            commToggleTerminals = new RoutedUICommand("Show Terminal Airflows", "Show Terminal Airflows", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.A, ModifierKeys.Control));
            commTogglePaths = new RoutedUICommand("Show Path Airflows", "Show Path Airflows", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.PageUp, ModifierKeys.None, "Page Up"));
            commLevelUp = new RoutedUICommand("Level Up", "Level Up", typeof(MainWindowCommandClass), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.PageDown, ModifierKeys.None, "Page Down"));
            commLevelDown = new RoutedUICommand("Level Down", "Level Down", typeof(MainWindowCommandClass), inputs);

        }
    }
}
