using System.Collections.ObjectModel;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// Class which defines a ViewModel for the <see cref="Super_Source" /> element.
    /// </summary>
    public class SuperSourceViewModel : BaseElementViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperSourceViewModel"/> class.
        /// </summary>
        /// <param name="Source">The <see cref="Super_Source" /> object that this ViewModel represents.</param>
        /// <param name="SourceList">The list of sources that this source belongs to.</param>
        /// <param name="AvailableSubElements">The list of elements available for use as a sub element.</param>
        public SuperSourceViewModel(Super_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ITyped_Source> AvailableSubElements) : base(Source, SourceList)
        {
            SupSource = Source;
            AvailableElementsList = AvailableSubElements;
            SubElementList = SupSource.SubSourceList;
        }

        #endregion

        #region Variables

        private Super_Source SupSource;

        private ObservableCollection<ITyped_Source> subElementList;
        private ITyped_Source selectedSubElement;
        private ObservableCollection<ITyped_Source> availableElementsList;
        private ITyped_Source selectedAvailableElement;
        private string currentContam;
        private string currentModel;
        private string currentDescription;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the list of sources which make up this super source.
        /// </summary>
        public ObservableCollection<ITyped_Source> SubElementList
        {
            get { return subElementList; }
            set
            {
                subElementList = value;
                OnPropertyChanged("SubElementList");
            }
        }

        /// <summary>
        /// Gets/sets the selected sub element in the side window.
        /// </summary>
        public ITyped_Source SelectedSubElement
        {
            get { return this.selectedSubElement; }
            set
            {
                this.selectedSubElement = value;
                OnPropertyChanged("SelectedSubElement");
            }
        }

        /// <summary>
        /// Gets/sets the list of elements available to use as a sub element.
        /// </summary>
        public ObservableCollection<ITyped_Source> AvailableElementsList
        {
            get { return availableElementsList; }
            set
            {
                availableElementsList = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected element in the available element window.
        /// </summary>
        public ITyped_Source SelectedAvailableElement
        {
            get { return selectedAvailableElement; }
            set
            {
                this.selectedAvailableElement = value;
                OnPropertyChanged("SelectedAvailableElement");
                if (this.selectedAvailableElement != null)
                    UpdateInfoDisplay();
            }
        }

        void UpdateInfoDisplay()
        {
            ContamBase.nsElements.nsSourceSinkElements.Simple_Source temp = (ContamBase.nsElements.nsSourceSinkElements.Simple_Source)SelectedAvailableElement;
            this.CurrentContam    = temp.Species.Name;
            this.CurrentModel     = temp.model_name;
            this.CurrentDescription = temp.Description;
        }

        /// <summary>
        /// Gets the current contaminant of the currently selected element.
        /// </summary>
        public string CurrentContam
        {
            get { return currentContam; }
            set
            {
                this.currentContam = value;
                OnPropertyChanged("CurrentContam");
            }
        }

        /// <summary>
        /// Gets the name of the current model of the currently selected element.
        /// </summary>
        public string CurrentModel
        {
            get { return currentModel; }
            set
            {
                this.currentModel = value;
                OnPropertyChanged("CurrentModel");
            }
        }

        /// <summary>
        /// Gets the description of the currently selected element.
        /// </summary>
        public string CurrentDescription
        {
            get { return currentDescription; }
            set
            {
                this.currentDescription = value;
                OnPropertyChanged("CurrentDescription");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to add a sub element if it isn't already a part of this super source.
        /// </summary>
        public void AddSubElement()
        {
            // only add if we haven't already got this element.
            if (!SubElementList.Contains(SelectedAvailableElement))
            {
                SubElementList.Add(SelectedAvailableElement);
                OnPropertyChanged("SubElementList");
            }
        }

        /// <summary>
        /// Method to remove the element selected from the sub element list
        /// </summary>
        public void RemoveSubElement()
        {
            SubElementList.Remove(SelectedSubElement);
            OnPropertyChanged("SubElementList");
            if (SubElementList.Count > 0)
                SelectedSubElement = SubElementList[0];
        }

        /// <summary>
        /// Method to edit the selected element from the SubElementList
        /// </summary>
        public void EditElement()
        { }

        /// <summary>
        /// Method to create a new element to go with this super source.
        /// </summary>
        public void NewElement()
        { }
        #endregion

        #region Validation Function

        protected override string ValidateProperty(string PropertyName)
        {
            string baseRet = base.ValidateProperty(PropertyName);
            if (baseRet != null)
                return baseRet;
            else
            {
                // There must be at least 2 sub elements in a super source
                if (PropertyName == "SubElementList")
                {
                    if (this.SubElementList.Count < 2)
                        return "A super source element requires at least 2 sub elements.";
                }
            }
            return null;
        }
        #endregion
    }
}
