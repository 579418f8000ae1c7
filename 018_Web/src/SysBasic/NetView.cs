/*
 * Declares NetView, a public class with only an empty parameterless constructor.
 */
namespace SysBasic
{
    public class NetView
    {
        public NetView()
        {
        }
    }
}
