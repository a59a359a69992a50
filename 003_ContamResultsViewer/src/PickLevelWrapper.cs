/*
 * Shows the go-to-level dialog bound to a view model holding the given levels, and returns the
 * chosen level when the dialog closes with true, otherwise null.
 */
using ContamBase.nsLevel;
using System.Collections.Generic;

namespace Contam_Results_Viewer
{
    class PickLevelWrapper
    {
        public static ILevel PickALevel(IEnumerable<ILevel> Levels)
        {
            GoToLevelDialog glvDlg = new GoToLevelDialog();
            GoToLevelViewModel glvVM = new GoToLevelViewModel();
            glvVM.Levels = Levels;
            glvDlg.DataContext = glvVM;

            if (glvDlg.ShowDialog() == true)
                return glvVM.SelectedLevel;

            // User cancelled. Return null.
            return null;
        }
    }
}
