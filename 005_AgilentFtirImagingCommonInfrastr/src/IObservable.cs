/*
 * Adds to INotifyPropertyChanged a Property method that takes a member lambda on T and returns a
 * string.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Agilent.Ftir.Imaging.CommonInfrastructure
{
    public interface IObservable<T>: INotifyPropertyChanged
    {
        string Property<TReturn>(
        Expression<Func<T, TReturn>> expression);
    }
}
