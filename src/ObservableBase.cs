/*
 * Base for change-notifying view models. RaisePropertyChanged fires PropertyChanged with the given
 * name, or with the calling member's name when none is given, and returns false when no handler is
 * attached. SetField assigns and notifies only when EqualityComparer reports a different value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

public class ObservableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    public bool RaisePropertyChanged([CallerMemberName] string arg1 = null)
    {
        if (PropertyChanged == null)
        {
            return false;
        }
        PropertyChanged(this, new PropertyChangedEventArgs(arg1));
        return true;
    }

    public void SetField<T>(ref T localField, T newValue, string propertyName)
    {
        if (!EqualityComparer<T>.Default.Equals(localField, newValue))
        {
            localField = newValue;
            RaisePropertyChanged(propertyName);
        }
    }
}
