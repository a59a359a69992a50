/*
 * View model for an open-file dialog that lists files from the application's isolated storage for
 * the current user. Setting Filter splits a "label|pattern" string, shows the label through
 * FilterString and lists matching file names into StorageFiles, which a CollectionViewSource
 * wraps. Moving the current item of that view sets FileName, which IsValid checks for null. The
 * IView's Closed event is relayed as DialogClosed, and Show and DialogResult go straight to the
 * view, so Filter must be set before Show for any files to appear.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.IO.IsolatedStorage;
using System;
using ContamBase.nsView;
using ContamBase.nsViewModel;


namespace IAQ_Design_Tool.nsViewModel
{
    public class IsoStorageOpenFileDialogViewModel : ViewModelBase, IFileDialog
    {
        private IView FileDialog;
        public ObservableCollection<string> StorageFiles;
        private CollectionViewSource StorageFilesViewSource;
        private ICollectionView storageFilesView;
        private string filterString;
        private string filter;
        private string fileName;
        private string title;

        public IsoStorageOpenFileDialogViewModel(IView Dialog)
        {
            FileDialog = Dialog;
            // subscribe to the dialog's Closed event
            FileDialog.Closed += FileDialog_Closed;
            // create the collection that will hold all the found files
            StorageFiles = new ObservableCollection<string>();
            // The CollectionViewSource gives StorageFiles a view with a current item; moving that
            // item is what sets FileName.
            StorageFilesViewSource = new CollectionViewSource();
            StorageFilesViewSource.Source = StorageFiles;
            StorageFilesView = StorageFilesViewSource.View;
            // subscribe to the view changed event
            StorageFilesView.CurrentChanged += new EventHandler(StorageFilesView_CurrentChanged);
        }


        // the dialog was just closed
        void FileDialog_Closed(object sender, EventArgs e)
        {
            // The IView's Closed event is passed on as DialogClosed with this view model as the
            // sender.
            if (DialogClosed != null)
                DialogClosed(this, new EventArgs());
        }
        // the selected file was just changed
        void StorageFilesView_CurrentChanged(object sender, EventArgs e)
        {
            // CurrentItem is null when nothing is current, which makes FileName null and IsValid
            // false.
            FileName = (string)StorageFilesView.CurrentItem;
        }
        /// <summary>
        /// Gets or sets the storage files view.
        /// </summary>
        /// <value>
        /// The storage files view.
        /// </value>
        public ICollectionView StorageFilesView
        {
            get { return storageFilesView; }
            set
            {
                storageFilesView = value;
                OnPropertyChanged("StorageFilesView");
            }
        }

        /// <summary>
        /// The pattern is the text after the first '|', so 'Contam3 Files|*.c3p' lists '*.c3p'
        /// matches; each call clears StorageFiles before refilling it from the user store.
        /// </summary>
        private void ListFiles()
        {
            // extract just the *.xyz from the filter, Filter looks like Contam3 Files|*.c3p'
            string filter = this.filter.Substring(this.filter.IndexOf('|') + 1);
            IsolatedStorageFile currentUserSpace = IsolatedStorageFile.GetUserStoreForApplication();
            string[] f = currentUserSpace.GetFileNames(filter);
            StorageFiles.Clear();
            foreach (string file in f)
            {
                StorageFiles.Add(file);
            }
        }

        public bool IsValid()
        {
            return FileName != null;
        }
        public string FilterString
        {
            get { return filterString; }
            set
            {
                filterString = value;
                OnPropertyChanged("FilterString");
            }
        }
        public event EventHandler DialogClosed;

        #region ----------------------------------------IFileDialog Implementation--------------------------------------

        public string Filter
        {
            get { return filter; }
            set 
            { 
                filter = value;
                // Setting Filter both shows the label before '|' and reruns ListFiles; a value
                // with no '|' makes Substring throw.
                FilterString = value.Substring(0, value.IndexOf('|'));
                ListFiles();
            }
        }

        public string FileName
        {
            get { return fileName; }
            set 
            {
                fileName = value;
            }
        }

        public string Title
        {
            get { return title; }
            set 
            { 
                title = value;
                OnPropertyChanged("Title");
            }
        }

        public bool? DialogResult
        {
            // DialogResult is read from the view on each get rather than stored here.
            get { return FileDialog.DialogResult; }
        }

        public void Show()
        {
            FileDialog.Show();
        }
        #endregion

    }
}
