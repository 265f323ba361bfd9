/*
 * A family node owns a members collection that starts empty and a virtual LoadChildren hook that
 * subclasses override to fill it.
 */
using System.Collections.ObjectModel;

namespace SilverlightApplication1
{
    public class Family : BaseItem
    {
        private ObservableCollection<Member> members;

        public Family()
        {
            this.Members = new ObservableCollection<Member>();
        }

        public ObservableCollection<Member> Members
        {
            get
            {
                return this.members;
            }

            set
            {
                this.members = value;
            }
        }

        /// <summary>
        /// This method does nothing here. MainPage calls it only while Members is empty.
        /// </summary>
        public virtual void LoadChildren()
        {

        }

    }
}
