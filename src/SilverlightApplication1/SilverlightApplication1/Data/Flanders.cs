/*
 * Supplies a fixed four-member list when LoadChildren runs. MainPage calls it on check or load on
 * demand, but only while Members is empty, because a second call would append duplicates.
 */
using System.Linq;

namespace SilverlightApplication1
{
    public class Flanders : Family
    {
        public override void LoadChildren()
        {
            base.LoadChildren();

            // NB: normally we'd fetch this data from the server
            {
                Member ned = new Member() {  Name = "Ned", IsChecked = true, IsSelected = true };
                Member maude = new Member() { Name = "Maude", IsChecked = true, IsSelected = false }; 
                Member todd = new Member() { Name = "Todd", IsChecked = false, IsSelected = true };
                Member rod = new Member() { Name = "Rod", IsChecked = true, IsSelected = false }; 

                // The members appear in the tree in this add order.
                this.Members.Add(ned);
                this.Members.Add(maude);
                this.Members.Add(todd);
                this.Members.Add(rod);
            }
        }
    }
}
