/*
 * Pairs a text for display with a string value, both freely settable.
 */
namespace Braradex.Mvc.DataModel.Lites
{
    public class KeyValueLite
    {
        #region Propiedades
        public string DisplayText { get; set; }
        public string Value { get; set; }
        #endregion
    }
}
