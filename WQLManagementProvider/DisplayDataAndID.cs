/*
 * Pairs display text with a string identifier; both start null unless set.
 */
namespace WQLManagementProvider
{
    public class DisplayDataAndID
    {
        public DisplayData Data
        {
            set;
            get;
        }
        public string DataID
        {
            set;
            get;
        }
    }
}
