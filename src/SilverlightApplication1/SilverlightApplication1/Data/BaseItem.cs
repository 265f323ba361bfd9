/*
 * Holds the name, check and selection state shared by families and members. Each setter raises
 * PropertyChanged only when the new value differs from the stored one, so bound tree items refresh
 * without redundant notifications.
 */
using System.ComponentModel;

namespace SilverlightApplication1
{
    public class BaseItem : INotifyPropertyChanged
    {
        private string name;
        private bool isChecked;
        private bool isSelected;

        /// <summary>
        /// The constructor runs through the setters. The two false assignments equal the field
        /// defaults, so they raise nothing. Name changes from null to "New Name", but no handler
        /// can be attached yet, so no event reaches anyone.
        /// </summary>
        public BaseItem()
        {
            this.Name = "New Name";
            this.IsChecked = false;
            this.IsSelected = false;
        }

        /// <summary>
        /// These attributes are those that are bound in the TreeView's HierarchyTemplateBindings
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // Assigning the same value again, such as true over true, raises no event.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnNotifyPropertyChanged("IsChecked");
                }
            }
        }
        
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnNotifyPropertyChanged("IsSelected");
                }
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // String != compares contents, so assigning an equal string raises nothing.
                if (this.name != value)
                {
                    this.name = value;
                    this.OnNotifyPropertyChanged("Name");
                }
            }
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Implementation of the INotifyPropertyChanged
        /// </summary>
        /// <param name="propertyName">Name of the property that was changed</param>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            // The event is null while nothing is subscribed, and this check skips raising it.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
