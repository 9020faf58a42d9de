namespace Melvolin.Lorrera.Reports.Functions.FontImageGenerator
{
    /// <summary>
    /// Each value is an installed font family name passed to FontImageGenerator; if the font is not
    /// installed, the drawn text will not come out in that font.
    /// </summary>
    public class FontActivated
    {

        /// <summary>
        /// MICR 010 BT
        /// </summary>
        public static string MICR = "MICR 010 BT";
        /// <summary>
        /// 3 de 9 Extended
        /// </summary>
        public static string CodeBar39 = "Free 3 of 9 Extended";
        /// <summary>
        /// PDF417
        /// </summary>
        public static string PDF417 = "PDF417";
        /// <summary>
        /// 2D DataMatrix
        /// </summary>
        public static string DataMatrix = "2D DataMatrix";
        /// <summary>
        /// 2D QRBarCode
        /// </summary>
        public static string QRCodeBar = "2D QRBarCode";
    }
}
