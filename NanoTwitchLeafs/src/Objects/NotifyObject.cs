/*
 * Base for settings classes whose properties keep their values in a dictionary keyed by property
 * name. The name comes from the lambda passed to Get or Set. Set raises PropertyChanged every
 * time, even when the value is unchanged. A property that was never set reads as default(T):
 * false, 0 or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace NanoTwitchLeafs.Objects
{
    public abstract class NotifyObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T Get<T>(Expression<Func<T>> property)
        {
            return _values.TryGetValue(GetName(property), out var value) ? (T)value : default;
        }

        protected void Set<T>(Expression<Func<T>> property, T value)
        {
            var name = GetName(property);
            _values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private static string GetName<T>(Expression<Func<T>> property)
        {
            // The lambda must be a plain member access such as () => ChannelName; any other body
            // throws InvalidCastException here.
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
