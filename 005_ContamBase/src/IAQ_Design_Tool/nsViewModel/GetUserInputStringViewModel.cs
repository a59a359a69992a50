using ContamBase.nsViewModel;

namespace IAQ_Design_Tool.nsViewModel
{
    public class GetUserInputStringViewModel:ValidatedViewModel
    {
        private string userPromptString;
        private string userResponseString;
        /// <summary>
        /// Initializes a new instance of the <see cref="GetUserInputStringViewModel"/> class.
        /// </summary>
        /// <param name="UserPrompt">The user prompt.</param>
        public GetUserInputStringViewModel(string UserPrompt)
        {
            UserPromptString = UserPrompt;
        }
        /// <summary>
        /// Gets or sets the user prompt string.
        /// </summary>
        /// <value>
        /// The user prompt string.
        /// </value>
        public string UserPromptString
        {
            get { return userPromptString; }
            set 
            { 
                userPromptString = value;
                OnPropertyChanged("UserPromptString");
            }
        }
        /// <summary>
        /// Gets or sets the user response string. This is what the user overtypes.
        /// </summary>
        /// <value>
        /// The user response string.
        /// </value>
        public string UserResponseString
        {
            get { return userResponseString; }
            set 
            {
                userResponseString = value;
                OnPropertyChanged("UserResponseString");
            }
        }
        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="PropertyName">Name of the property.</param>
        /// <returns>
        /// The error message if any
        /// </returns>
        protected override string ValidateProperty(string PropertyName)
        {
            if (PropertyName == "UserResponseString")
            {
                if (UserResponseString == null || UserResponseString.Length == 0)
                {
                    return "There must be a value given.";
                }
            }

            return null;
        }
    }
}
