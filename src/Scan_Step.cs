/*
 * Numbers two scan steps, with result as 1 and check as 2.
 */
namespace WelraTro
{
    public enum Scan_Step
    {
        result = 1,
        check = 2,
    }
}
