namespace ContamBase.nsViewModel
{
    /// <summary>
    /// This class provides a "controller" for easy dismiss messages.
    /// </summary>
    public class EasyDismissMessageViewModel:ViewModelBase
    {
        string popupMessage;
        public EasyDismissMessageViewModel(string Message)
        {
            PopupMessage = Message;
        }

        public string PopupMessage
        {
            get { return popupMessage; }
            set { popupMessage = value; OnPropertyChanged("PopupMessage"); }
        }
    }
}
