using System.ComponentModel;

namespace ImageConverter
{
    /// <summary>
    /// Returns the number for the current button the user selects
    /// Used to tell the program the fortmat to convert to, what file do to re-compare, 
    /// and when to disable or enable anything inside the settings window
    /// </summary>
     sealed public class ObservableNumber : INotifyPropertyChanged
    {
        private int type;

        /// <summary>
        /// The starting value is stored without raising a change notification.
        /// </summary>
        public ObservableNumber(int inputType)
        {
            this.type = inputType;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the number for the current button the user selects
        /// Used to tell the program the fortmat to convert to, what file do to re-compare, 
        /// and when to disable or enable anything inside the settings window
        /// </summary>
        public int Number
        {
            get
            {
                return type;
            }
            // Listeners are notified on every assignment, even when the value is unchanged.
            set
            {
                type = value;
                // Copying the handler first keeps the null check and the call on the same delegate
                // if a listener detaches in between.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Number"));
                }
            }
        }
    }
}
