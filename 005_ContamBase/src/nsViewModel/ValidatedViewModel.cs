using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// Abstract class that is the basis of every element viewmodel.
    /// </summary>
    public abstract class ValidatedViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Validation method used to implement the <see cref="IDataErrorInfo" /> interface.
        /// </summary>
        /// <param name="PropertyName">The name of the property being validated.</param>
        /// <returns></returns>
        protected abstract string ValidateProperty(string PropertyName);

        #region Constructors

        /// <summary>
        /// Creates an instance of the <see cref="ValidatedViewModel" /> class.
        /// </summary>
        public ValidatedViewModel()
        { }

        #endregion

        #region IdataErrorInfo Member
        /// <summary>
        /// Implements the <see cref="IDataErrorInfo" />.
        /// </summary>
        public string Error { get { return "Error occurred"; } }

        /// <summary>
        /// Implements the <see cref="IDataErrorInfo" />.
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <returns></returns>
        public string this[string PropertyName] { get { return ValidateProperty(PropertyName); } }

        /// <summary>
        /// Validation function to check if any properties of this ViewModel is currently invalid.
        /// </summary>
        /// <returns>True if there is no error, false if there is.</returns>
        public virtual bool IsValid()
        {
            List<PropertyInfo> Properties = new List<PropertyInfo>(this.GetType().GetProperties());
            foreach (PropertyInfo t in Properties)
            {
                string t2 = ValidateProperty(t.Name);
                if (t2 != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the error message of the first error, if any, in the properties of this ViewModel.
        /// </summary>
        /// <returns>Error message if there is an error in a property, null otherwise.</returns>
        public virtual string GetErrorMessage()
        {
            List<PropertyInfo> Properties = new List<PropertyInfo>(this.GetType().GetProperties());
            foreach (PropertyInfo t in Properties)
            {
                string error = ValidateProperty(t.Name);
                if (error != null)
                    return error;
            }
            return null;
        }
        #endregion
    }
}
