/*
 * A leaf node of the tree that adds nothing to BaseItem.
 */
namespace SilverlightApplication1
{
    public class Member : BaseItem
    {
        public Member()
        {
        }
    } 
}
