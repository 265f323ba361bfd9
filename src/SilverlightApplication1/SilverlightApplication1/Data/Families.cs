/*
 * Builds the two root families shown in the tree, with only the first selected. Both start
 * unchecked with empty member lists.
 */
using System.Collections.ObjectModel;

namespace SilverlightApplication1
{
    public class Families : ObservableCollection<Family>
    {
        public Families()
        {
            Family simpsons = new Simpsons() {Name = "Simpsons", IsChecked = false, IsSelected = true };
            this.Add(simpsons);

            Family flanders = new Flanders() { Name = "Flanders", IsChecked = false, IsSelected = false };
            this.Add(flanders);
        }
    }
}
