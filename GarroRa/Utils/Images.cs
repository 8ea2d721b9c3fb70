/*
 * Holds two image paths as constants, each rooted at "/Images".
 */
namespace GarroRa.Utils
{
    class Images
    {
        public const string Sale = @"/Images/sale.png";
        public const string Shopping = @"/Images/shopping.png";
    }
}
