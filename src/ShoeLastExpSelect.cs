/*
 * An immutable index-and-name pair for selection lists. ToString returns the name, so list
 * controls display it without a template.
 */
namespace WelraTro
{
    public class ShoeLastExpSelect
    {
        public ShoeLastExpSelect(int index, string name)
        {
            ExpIndex = index;
            ExpName = name;
        }

        public int ExpIndex { get; private set; }

        public string ExpName { get; private set; }

        public override string ToString()
        {
            return ExpName;
        }
    }
}
