#region

using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

#endregion

namespace Cyteren.OutlookAddIn
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            try
            {
                if (PropertyChanged == null)
                {
                    return;
                }

                var lambda = property as LambdaExpression;
                if (lambda!.Body is not MemberExpression memberExpression)
                {
                    return;
                }

                var propertyInfo = memberExpression.Member;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyInfo.Name));
            }
            catch (Exception e)
            {
            }
        }

        #endregion

        public static void RaiseInvalidateRequerySuggested()
        {
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(CommandManager.InvalidateRequerySuggested));
        }
    }
}
