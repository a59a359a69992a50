using System.Windows.Input;

namespace CFD0_Editor.Commmands
{
    public static class MainWindowCommandClass
    {

        #region Property commExit
        /// <summary>
        /// Gets the CommExit property. This indicates that user wants to exit the program
        /// </summary>
        public static RoutedUICommand commExit { get; private set; }
        #endregion

        static MainWindowCommandClass()
        {
            // Initialize the command
            InputGestureCollection inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.F4, ModifierKeys.Alt));
            commExit = new RoutedUICommand("Exit", "Exit", typeof(MainWindowCommandClass), inputs);

        }
    }
}
