/*
 * Supplies a fixed five-member list, each member with preset check and selection flags, whenever
 * LoadChildren runs. MainPage calls it only while Members is empty, because a second call would
 * append the same five members again.
 */
using System.Linq;

namespace SilverlightApplication1
{
    public class Simpsons : Family
    {
        public override void LoadChildren()
        { 
            base.LoadChildren();
            // NB: normally we'd fetch this data from the server
            {
                Member homer = new Member() { Name = "Homer", IsChecked = true, IsSelected = true }; 
                Member marge = new Member() { Name = "Marge", IsChecked = false, IsSelected = false }; 
                Member bart = new Member() { Name = "Bart", IsChecked = true, IsSelected = true }; 
                Member lisa = new Member() { Name = "Lisa", IsChecked = false, IsSelected = false }; 
                Member maggie = new Member() { Name = "Maggie", IsChecked = false, IsSelected = false }; 

                // The members appear in the tree in this add order.
                this.Members.Add(homer);
                this.Members.Add(marge);
                this.Members.Add(bart);
                this.Members.Add(lisa);
                this.Members.Add(maggie);
            }
        }
    }
}
