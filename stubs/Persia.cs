// Stand-in for the Persia library's SunDate, which is not served here. The program only constructs
// it; its dates come from class_dateconvert.
namespace Persia
{
    public class SunDate
    {
    }
}
