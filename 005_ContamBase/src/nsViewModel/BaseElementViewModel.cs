/*
 * Edits the name and description of one element for a view, writing each change straight into the
 * wrapped IBaseElement and raising a property change. ValidateProperty overrides the base class
 * hook and returns an error message for the property, or null when it is valid. The name rules
 * cover length, spaces and tabs, exclamation points, commas, emptiness and uniqueness within the
 * supplied element list; the description is limited only in length. The name held at construction
 * is kept, so leaving it unchanged is never reported as a duplicate.
 */
using System;
using System.Collections.ObjectModel;
using ContamBase.nsElements;


namespace ContamBase.nsViewModel
{
    public class BaseElementViewModel : ValidatedViewModel
    {
        private IBaseElement Element;
        /// <summary>
        /// Captured before any edit, because the Name setter changes Element.Name in place.
        /// </summary>
        private readonly string OriginalName;
        private ObservableCollection<IBaseElement> ElementList;
        private int nameMaxLength;
        private int descMaxLength;
        
        /// <summary>
        /// The default limits are 15 characters for the name and 71 for the description; callers
        /// may change them through the properties, and validation reads them on each call.
        /// </summary>
        public BaseElementViewModel(IBaseElement ElementToEdit, ObservableCollection<IBaseElement> ElementList)
        {
            Element = ElementToEdit;
            NameMaxLength = 15;
            DescMaxLength = 71;
            OriginalName = ElementToEdit.Name;
            this.ElementList = ElementList;
        }

        /// <summary>
        /// The checks run in order and the first failure wins. An empty name passes the character
        /// checks, since IndexOf returns -1, and is reported as required. A 16-character name
        /// containing a space reports the length error.
        /// </summary>
        protected override string ValidateProperty(string PropertyName)
        {
            switch (PropertyName)
            {
                case "Name":
                    {
                        if (Name.Length > NameMaxLength)
                        {
                            return "The name is not allowed to be more that " + NameMaxLength.ToString() + " characters.";
                        }

                        if (Name.IndexOf(" ") != -1 || Element.Name.IndexOf("\t") != -1)
                        {
                            return "The name is not allowed to have any spaces in it.";
                        }

                        if (Name.IndexOf("!") != -1)
                        {
                            return "The name is not allowed to have any exclamation points in it.";
                        }

                        if (Name.IndexOf(",") != -1)
                        {
                            return "The name is not allowed to have any commas in it.";
                        }

                        if (Name.Length == 0)
                        {
                            return "The name is required.";
                        }

                        // Uniqueness is tested only when the name has changed; CompareNames
                        // returning 0 is treated as a match here and in IsNameFound.
                        if (BaseElement.CompareNames(Name, OriginalName) != 0)
                        {
                            if (IsNameFound(Name))
                            {
                                return "That name is already used.  Element names must be unique.";
                            }
                        }

                        break;
                    }

                case "Description":
                    {
                        if (Description.Length > DescMaxLength)
                        {
                            return "The description is not allowed to be more that " + DescMaxLength.ToString() + " characters.";
                        }

                        break;
                    }
            }
            return null;
        }

        /// <summary>
        /// Scans the whole list and returns true at the first element whose name compares equal.
        /// </summary>
        private Boolean IsNameFound(String Name)
        {
            foreach (IBaseElement TestElement in ElementList)
            {
                if (BaseElement.CompareNames(TestElement.Name, Name) == 0)
                {
                    return true;
                }
            }
            return false;
        }


        public String Name
        {
            get
            {
                return Element.Name;
            }
            set
            {
                Element.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public String Description
        {
            get
            {
                return Element.Description;
            }
            set
            {
                Element.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public int NameMaxLength
        {
            get
            {
                return nameMaxLength;
            }
            set
            {
                nameMaxLength = value;
            }
        }

        public int DescMaxLength
        {
            get
            {
                return descMaxLength;
            }
            set
            {
                descMaxLength = value;
            }
        }

    }
}
