using System;
using System.Collections.Generic;

namespace ContamBase.nsTime
{
    /// <summary>
    /// A class for creating a list of times that can be shown presented to the user
    /// to select the timestep from a ComboBox.
    /// </summary>
    public class TimesList
    {
        private List <String> times;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="TimeStep">The timestep in seconds</param>
        public TimesList(int TimeStep)
        {
            if((86400 % TimeStep) != 0)
                throw new ArgumentException("The TimeStep must divide evenly into the number of seconds in a day.");
            times = new List<string>();
            for (int i = 0; i <= 86400; i += TimeStep)
                times.Add(i.ToString());

        }

        public List<String> Times
        {
            get{return times;}
            set{times=value;}
        }

    }

}
