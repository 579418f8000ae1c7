/*
 * Declares two nested enumerations, one of button shapes and one of style variants.
 */
namespace QUAMETO
{
    public class emunType
    {
        public enum BtnShape
        {
            /// <summary>
            /// As the first member, Rectangle is zero and the default.
            /// </summary>
            Rectangle,
            Ellipse
        };

        public enum XPStyle
        {
            Default,
            Blue,
            OliveGreen,
            Silver
        };
    }
}
