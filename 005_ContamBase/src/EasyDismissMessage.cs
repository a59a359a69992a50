/*
 * Shows a message in one shared popup view: MessagePopup must be assigned first, then each Show
 * rebinds it to a new view model holding the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ContamBase.nsViewModel;
using ContamBase.nsView;

namespace ContamBase
{
    public class EasyDismissMessage
    {
        public static IView MessagePopup;

        public static void Show(String Message)
        {
            // Throws rather than silently dropping the message when no view was assigned.
            if (MessagePopup == null)
            {
                throw new Exception("Easy Dismiss Message popup not setup.");
            }

            EasyDismissMessageViewModel ViewModel = new EasyDismissMessageViewModel(Message);

            MessagePopup.DataContext = ViewModel;
            MessagePopup.Show();
        }
    }
}
