/*
 * Status values for a data form, numbered explicitly from 0 to 6.
 */
namespace Braradex.Silverlight.ViewModel.Data
{
    public enum DataFormStatusEnum
    {
        New = 0,
        Edit = 1,
        Save = 2,
        Delete = 3,
        Cancel = 4,
        Find = 5,
        None = 6
    }
}
