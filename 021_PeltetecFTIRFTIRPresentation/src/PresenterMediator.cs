using System;
using System.Diagnostics.CodeAnalysis;
using Peltetec.FTIR.FTPresenters;

namespace Peltetec.FTIR.FTIRPresentation
{
  #region PresenterMediator

  public delegate void ChangeDelegate<T>(T value);

  /// <summary>
  /// Raises a change to every subscriber except those declared on the caller's type, and only when
  /// the value differs from the last one fired.
  /// </summary>
  internal class MediatorEventHandler<T> where T : class,IComparable<T>
  {
    private ChangeDelegate<T> handlers;

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "handlers")]
    public event ChangeDelegate<T> theEvent
    {
      // Lock-free subscribe: the combined list is swapped in only if no other thread changed the
      // list meanwhile; otherwise the loop retries.
      add
      {
        ChangeDelegate<T> oldDelegate, d2;
        do
        {
          oldDelegate = handlers;
          ChangeDelegate<T> newDelegate = (ChangeDelegate<T>)Delegate.Combine(oldDelegate, value);
          d2 = System.Threading.Interlocked.CompareExchange(ref handlers, newDelegate, oldDelegate);
        } while ((object)d2 != (object)oldDelegate);
      }
      remove
      {
        ChangeDelegate<T> oldDelegate, d2;
        do
        {
          oldDelegate = handlers;
          ChangeDelegate<T> newDelegate = (ChangeDelegate<T>)Delegate.Remove(oldDelegate, value);
          d2 = System.Threading.Interlocked.CompareExchange(ref handlers, newDelegate, oldDelegate);
        } while ((object)d2 != (object)oldDelegate);
      }
    }

    private T lastValue = null;

    public void FireEvent(T value)
    {
      // The first value always fires; after that, a value that compares equal to the last one is
      // dropped. A null value throws if there is an earlier value to compare against.
      if (lastValue == null || lastValue.CompareTo(value) != 0)
      {
        lastValue = value;
        if (handlers != null)
        {
          System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
          // Frame 0 is this method and frame 1 its direct caller, so frame 2 is the caller's
          // caller. This assumes FireEvent is always reached through exactly one wrapper method.
          Type currentType = stackTrace.GetFrame(2).GetMethod().DeclaringType;

          foreach (var handler in handlers.GetInvocationList())
          {
            // Static handlers have a null Target and throw here.
            Type owner = handler.Target.GetType();
            if (currentType != owner)
              handler.DynamicInvoke(value);
          }
        }
      }
    }
  }

  /// <summary>
  /// Same behaviour as MediatorEventHandler for value types. The last value is held as nullable, so
  /// the first call always fires.
  /// </summary>
  internal class StructMediatorEventHandler<T>
    where T: struct
  {
    private ChangeDelegate<T> handlers;

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "handlers")]
    public event ChangeDelegate<T> theEvent
    {
      add
      {
        ChangeDelegate<T> oldDelegate, d2;
        do
        {
          oldDelegate = handlers;
          ChangeDelegate<T> newDelegate = (ChangeDelegate<T>)Delegate.Combine(oldDelegate, value);
          d2 = System.Threading.Interlocked.CompareExchange(ref handlers, newDelegate, oldDelegate);
        } while ((object)d2 != (object)oldDelegate);
      }
      remove
      {
        ChangeDelegate<T> oldDelegate, d2;
        do
        {
          oldDelegate = handlers;
          ChangeDelegate<T> newDelegate = (ChangeDelegate<T>)Delegate.Remove(oldDelegate, value);
          d2 = System.Threading.Interlocked.CompareExchange(ref handlers, newDelegate, oldDelegate);
        } while ((object)d2 != (object)oldDelegate);
      }
    }

    private T? lastValue;

    public void FireEvent(T value)
    {
      T? tmp = value;
      
      // Nullable.Compare treats the empty starting value as unequal to any value.
      if (Nullable.Compare(lastValue,tmp) != 0)
      {
        lastValue = tmp;
        if (handlers != null)
        {
          System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
          Type currentType = stackTrace.GetFrame(2).GetMethod().DeclaringType;

          foreach (var handler in handlers.GetInvocationList())
          {
            Type owner = handler.Target.GetType();
            if (currentType != owner)
              handler.DynamicInvoke(value);
          }
        }
      }
    }
  }
  #endregion
}
