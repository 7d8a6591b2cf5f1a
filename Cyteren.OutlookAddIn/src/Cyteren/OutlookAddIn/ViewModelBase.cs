/*
 * Base class that gives view models property change notification and a way to ask WPF to recheck
 * whether commands can run.
 */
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

        /// <summary>
        /// Takes a lambda such as () =&gt; FullName and raises PropertyChanged with the member's
        /// name. It returns without raising when no handler is attached or the body is not a member
        /// access, and it swallows any exception a handler throws.
        /// </summary>
        public void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            try
            {
                if (PropertyChanged == null)
                {
                    return;
                }

                if (property.Body is not MemberExpression memberExpression)
                {
                    return;
                }

                PropertyChanged(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public static void RaiseInvalidateRequerySuggested()
        {
            // Queues CommandManager.InvalidateRequerySuggested on the application dispatcher so
            // bound commands re-evaluate CanExecute on the UI thread; this requires
            // Application.Current to exist.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action(CommandManager.InvalidateRequerySuggested));
        }
    }
}
