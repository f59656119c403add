/*
 * Base class for view models; subclasses call OnPropertyChanged with a property name to raise
 * PropertyChanged for bound listeners.
 */
using System.ComponentModel;

namespace ZenroTor.ViewModel
{
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
         
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Skips raising when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion //INotifyPropertyChanged Members
    }
}
