using System;
using System.Collections.Generic;
using System.Linq;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// A class for element name and comparison methods
    /// </summary>
    public abstract class BaseElement : IComparable<BaseElement>, IComparable {

        private ElementGroup group;
        private ElementName elName;
        private string description;
      
        /// <summary>
        /// Creates a parent element to the specified elementgroup
        /// </summary>
        /// <param name="Group">The type of element group</param>
        public BaseElement(ElementGroup Group) {
            elName = new ElementName("");
            description = "";
            group = Group;
        }

        /// <summary>
        /// Creates a parent element to the specified elementgroup, with a name and description
        /// </summary>
        /// <param name="Group">The type of element group</param>
        /// <param name="Name">The element name</param>
        /// <param name="Description">Description of the element</param>
        public BaseElement(ElementGroup Group, string Name, string Description) {
            elName = new ElementName("");
            description = Description;
            elName.name = Name;
            group = Group;
        }



        /// <summary>
        /// Gets the parent element group
        /// </summary>
        public ElementGroup Group {
            get { return group; }
        }

        public ElementName NameElement {
            get { return elName; }
        }

        /// <summary>
        /// Gets or sets the name of the element
        /// </summary>
        public String Name {
            get { return elName.name; }
            set { elName.name = value; }
        }

        /// <summary>
        /// Gets or sets the description of the element
        /// </summary>
        public String Description {
            get { return description; }
            set { description = value; }
        }

        public override string ToString() {
            return Name;
        }

        int IComparable<BaseElement>.CompareTo(BaseElement elementToCompare) {
            return BaseElement.CompareNames(this.Name, elementToCompare.Name);
        }

        public int CompareTo(object obj) {

            return BaseElement.CompareNames(this.Name, ((BaseElement)obj).Name);
        }



        /// <summary>
        /// Performs ordinal name comparison
        /// </summary>
        /// <param name="name1">First name</param>
        /// <param name="name2">Second name</param>
        /// <returns>0 if the same, 1 if name1 is greater than name2, -1 if name2 is greater than name1</returns>
        public static int CompareNames(string name1, string name2) {
            int basePlace;
            if (name1.Length > name2.Length) {
                basePlace = name2.Length;
            } else {
                basePlace = name1.Length;
            }

            for (int i = 0; i < basePlace; i++) {
                if (Convert.ToInt32(name1[i]) > Convert.ToInt32(name2[i])) {
                    return 1;
                } else if (Convert.ToInt32(name1[i]) < Convert.ToInt32(name2[i])) {
                    return -1;
                }
            }
            if (name1.Length == name2.Length) { return 0; }
            if (name1.Length > name2.Length) { return 1; }
            return -1;
        }


    }

    public class BaseElementComparer : IComparer<string> {

        int IComparer<string>.Compare(string x, string y) {

            int basePlace;
            if (x.Length > y.Length) {
                basePlace = y.Length;
            } else {
                basePlace = x.Length;
            }

            for (int i = 0; i < basePlace; i++) {
                if (Convert.ToInt32(x[i]) > Convert.ToInt32(y[i])) {
                    return 1;
                } else if (Convert.ToInt32(x[i]) < Convert.ToInt32(y[i])) {
                    return -1;
                }
            }
            if (x.Length == y.Length) { return 0; }
            if (x.Length > y.Length) { return 1; }
            return -1;
        }


    }

    public class ElementName : IComparable<ElementName>, IEquatable<ElementName> {
        public string name;

        public ElementName(string newName) {
            name = newName;
        }


        int IComparable<ElementName>.CompareTo(ElementName NameToCompare) {
            return BaseElement.CompareNames(this.name, NameToCompare.name);

        }

        bool IEquatable<ElementName>.Equals(ElementName nameToCompare) {
            return BaseElement.CompareNames(this.name, nameToCompare.name) == 0;
        }
    }

    // Some rather specialized lists
    public class SortedElementList<TKey, TValue> : IEnumerable<TValue> {
        private System.Collections.ObjectModel.ObservableCollection<TValue> valueList;
        private List<TKey> keyList;

        public SortedElementList() {
            valueList = new System.Collections.ObjectModel.ObservableCollection<TValue>();
            keyList = new List<TKey>();
        }
        public System.Collections.Generic.IEnumerator<TValue> GetEnumerator() {
            return valueList.GetEnumerator();

        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #region Members

        public int Count {
            get {
                return valueList.Count;
            }
        }

        public int IndexOfKey(TKey key) {
            return keyList.IndexOf(key);
        }

        public bool Add(TKey newKey, TValue newValue) {

            Comparer<TValue> c = Comparer<TValue>.Default;

            for (int i = 0; i < valueList.Count; i++) {
                TValue value = valueList[i];

                int result = c.Compare(newValue, value);

                if (result == 0) {
                    return true;
                } else if (result < 0) {
                    valueList.Insert(i, newValue);
                    keyList.Insert(i, newKey);
                    return false;
                }

            }



            valueList.Add(newValue);
            keyList.Add(newKey);
            return false;

        }

        public void Clear() {
            keyList.Clear();
            valueList.Clear();
        }

        /// <summary>
        /// Removes all elements from the list with a given name (key)
        /// </summary>
        /// <returns>true it name not found, false if removed</returns>
        public Boolean Remove(TKey Name) {
            int index = IndexOfKey(Name);
            if (index == -1) { return true; }

            keyList.RemoveAt(index);
            valueList.RemoveAt(index);
            return false;

        }

        /// <summary>
        /// Checks is the list contains an item with the key
        /// </summary>
        /// <returns>true if it has the value</returns>
        public Boolean ContainsName(TKey Name) {
            return IndexOfKey(Name) > -1;
        }

        /// <summary>
        /// Gets the list of values, which can be bound in WPF
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TValue> Values {
            get {
                return valueList;
            }
        }




        /// <summary>
        /// Return an item at a particular key
        /// </summary>
        public virtual TValue this[TKey Name] {

            get {

                try {
                    int index = IndexOfKey(Name);
                    if (index < 0) { return default(TValue); }
                    return valueList[index];
                } catch {
                    return default(TValue);
                }
            }


        }


        public void RemoveAt(int Index) {
            keyList.RemoveAt(Index);
            valueList.RemoveAt(Index);
        }

        public TValue GetByNumber(int Number) {

            return valueList[Number - 1];
        }

        #endregion

    }
}
