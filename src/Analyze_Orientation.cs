/*
 * Assigns the fixed integer codes 0 through 7 to eight named orientations.
 */
namespace WelraTro
{
    public enum Analyze_Orientation
    {
        top = 0,
        lateral = 1,
        medial = 2,
        front = 3,
        back = 4,
        sole = 5,
        lat45 = 6,
        med45 = 7,
    }
}
