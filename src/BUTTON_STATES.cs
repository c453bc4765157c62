/*
 * Defines a single button state code with the value 11.
 */
namespace WelraTro
{
    public enum BUTTON_STATES
    {
        eS04Ready = 11,
    }
}
