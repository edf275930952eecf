using System.ComponentModel;

namespace IntelPolicyUICommons
{
    /// <summary>
    /// Raises PropertyChanged for each name given, so one change can refresh the properties derived
    /// from it.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
