/*
 * Lets editor presenters tell each other about changed scan settings without holding references to
 * each other. One shared PresenterMediator holds a handler object per setting. A presenter
 * subscribes through an On... event and reports a change through the matching fire method. Each
 * handler object remembers the last value it fired and drops repeats. It then invokes every
 * subscriber except those whose target has the caller's type, which it finds from the stack. The
 * static enabled flag mutes all fire methods at once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Peltetec.FTIR.FTIRPresentation
{
  #region PresenterMediator

  /// <summary>
  /// Change channel for ordered reference types; a null lastValue means nothing has fired yet.
  /// </summary>
  internal class MediatorEventHandler<T> where T : class,IComparable<T>
  {
    private ChangeDelegate<T> handlers;

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "handlers")]
    public event ChangeDelegate<T> theEvent
    {
      add
      {
        ChangeDelegate<T> oldDelegate, d2;
        // Lock-free add: the combined list is built from a snapshot and stored only if handlers
        // still equals that snapshot; otherwise another thread changed it first and the loop
        // retries with the newer list.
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
        // Uses the same retry loop as add; Delegate.Remove returns the list unchanged when value
        // is absent, so removing a handler that was never added does nothing.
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
      // Repeats are dropped, so firing "4" twice in a row sends only the first; the very first
      // fire always passes because lastValue starts null.
      if (lastValue == null || lastValue.CompareTo(value) != 0)
      {
        // The value is remembered before checking for subscribers, so a value fired while nobody
        // listens still counts, and a later subscriber gets it only after a different value has
        // fired in between.
        lastValue = value;
        if (handlers != null)
        {
          System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
          Type currentType = stackTrace.GetFrame(2).GetMethod().DeclaringType;

          foreach (var handler in handlers.GetInvocationList())
          {
            // A handler is skipped only when its target has exactly the firing type; a subclass or
            // any other presenter type still receives the value.
            Type owner = handler.Target.GetType();
            if (currentType != owner)
              handler.DynamicInvoke(value);
          }
        }
      }
    }
  }

  /// <summary>
  /// Same channel for value types; lastValue is nullable so the unset state differs from
  /// default(T).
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
      
      // Nullable.Compare ranks null below any value, so the first fire passes even for false, the
      // bool default.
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

  /// <summary>
  /// The one mediator the presenters share (Create gives the same instance to each). A page fires
  /// a change through one of the fire methods; every other page that subscribed hears it, the
  /// firing page's own type does not. While enabled is false (a page refresh) nothing fires.
  /// </summary>
  public class PresenterMediator
  {
    /// <summary>
    /// Created once when the type loads; the private constructor keeps it the only instance.
    /// </summary>
    private static readonly PresenterMediator Instance = new PresenterMediator();

    /// <summary>
    /// Static and public, so setting it false mutes every channel; muted fires leave lastValue as
    /// it was, so the same value fired after re-enabling still goes out.
    /// </summary>
    public static bool enabled = true;

    private readonly StructMediatorEventHandler<bool> dualAdc = new StructMediatorEventHandler<bool>();
    private readonly StructMediatorEventHandler<double> initialDelay = new StructMediatorEventHandler<double>();
    private readonly StructMediatorEventHandler<bool> symmetry = new StructMediatorEventHandler<bool>();
    private readonly MediatorEventHandler<string> resolution = new MediatorEventHandler<string>();
    private readonly MediatorEventHandler<string> detector = new MediatorEventHandler<string>();
    private readonly MediatorEventHandler<string> sampleAccessory = new MediatorEventHandler<string>();

    private PresenterMediator()
    {
    }

    public static PresenterMediator Create()
    {
      return Instance;
    }

    public event ChangeDelegate<bool> OnDualADCChanged
    {
      add { dualAdc.theEvent += value; }
      remove { dualAdc.theEvent -= value; }
    }

    public event ChangeDelegate<double> OnInitialDelayChanged
    {
      add { initialDelay.theEvent += value; }
      remove { initialDelay.theEvent -= value; }
    }

    public event ChangeDelegate<bool> OnSymmetryChanged
    {
      add { symmetry.theEvent += value; }
      remove { symmetry.theEvent -= value; }
    }

    public event ChangeDelegate<string> OnResolutionChanged
    {
      add { resolution.theEvent += value; }
      remove { resolution.theEvent -= value; }
    }

    public event ChangeDelegate<string> OnSampleAccessory
    {
      add { sampleAccessory.theEvent += value; }
      remove { sampleAccessory.theEvent -= value; }
    }

    // Each fire method calls FireEvent directly and is never inlined, so FireEvent's frame 2 is
    // the presenter that fired.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DualADCChanged(bool value)
    {
      if (enabled) dualAdc.FireEvent(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitialDelayChanged(double value)
    {
      if (enabled) initialDelay.FireEvent(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SymmetryChanged(bool value)
    {
      if (enabled) symmetry.FireEvent(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResolutionChanged(string value)
    {
      if (enabled) resolution.FireEvent(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DetectorChanged(string value)
    {
      if (enabled) detector.FireEvent(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SampleAccessoryChanged(string value)
    {
      if (enabled) sampleAccessory.FireEvent(value);
    }
  }
}
