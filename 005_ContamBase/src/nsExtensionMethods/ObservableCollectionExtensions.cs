/*
 * Applies changes to an ObservableCollection on the WPF application's dispatcher thread, so a
 * worker thread can update a collection bound to the UI. Each method blocks in Dispatcher.Invoke
 * until the change has run, and needs Application.Current to exist.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace ContamBase.nsExtensionMethods {
    public static class ObservableCollectionExtensions {

        public static void AddThreaded<T>(this ObservableCollection<T> value, T item) {
            Application.Current.Dispatcher.Invoke(new System.Action(() => {
                value.Add(item);
            }));
        }

        public static void RemoveThreaded<T>(this ObservableCollection<T> value, T item) {
            Application.Current.Dispatcher.Invoke(new System.Action(() => {
                value.Remove(item);
            }));
        }

        public static void ClearThreaded<T>(this ObservableCollection<T> value) {
            Application.Current.Dispatcher.Invoke(new System.Action(() => {
                value.Clear();
            }));
        }

        /// <summary>
        /// All items are added inside one Invoke call, so there is a single thread switch, though
        /// each Add still raises its own change notification.
        /// </summary>
        public static void AddRangeThreaded<T>(this ObservableCollection<T> value, IEnumerable<T> items) {
            Application.Current.Dispatcher.Invoke(new System.Action(() => {
                foreach (T item in items) {
                    value.Add(item);
                }
            }));
        }
    }
}
