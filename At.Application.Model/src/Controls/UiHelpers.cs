/*
 * Runs delegates on the WPF application's Dispatcher thread. A call already on that thread runs
 * directly; otherwise it goes through Dispatcher.Invoke, which blocks, or BeginInvoke, which
 * queues.
 */
namespace At.Application.Model.Controls
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Threading;

  /// <summary>
  /// Вспомогательный класс для обработки потоков.
  /// </summary>
  public static class UiHelpers
  {
    /// <summary>
    /// With forceDispatcher true, the call goes through the dispatcher even from the UI thread.
    /// With forceSynchronus also false, it is queued rather than run inline.
    /// </summary>
    public static void Invoke(Action method, bool forceSynchronus = true, bool forceDispatcher = false)
    {
      var app = Application.Current;
      if ((app.Dispatcher.CheckAccess() == true) && (forceDispatcher == false))
      {
        method();
      }
      else
      {
        if (forceSynchronus)
        {
          app.Dispatcher.Invoke(method);
        }
        else
        {
          app.Dispatcher.BeginInvoke(method);
        }
      }
    }

    public static void BeginInvoke(Action method, bool forceDispatcher = false)
    {
      Invoke(method, false, forceDispatcher);
    }

    public static T Invoke<T>(Func<T> function, bool forceSynchronus = true)
    {
      var app = Application.Current;

      if (app == null)
      {
        throw new InvalidOperationException("Application.Current is null");
      }
      if (app.Dispatcher.CheckAccess())
      {
        return function();
      }
      else
      {
        if (forceSynchronus)
        {
          return (T)app.Dispatcher.Invoke(function);
        }
        else
        {
          // Even this asynchronous branch waits for the result, so the caller blocks on both
          // branches.
          var operation = app.Dispatcher.BeginInvoke(function);
          operation.Wait();
          return (T)operation.Result;
        }
      }
    }

    public static void SetFocus(Control element)
    {
      // On the UI thread, this runs at once. From another thread, the focus change is queued and
      // SetFocus returns without waiting.
      BeginInvoke(() =>
      {
        Keyboard.Focus(element);
        element.Focus();
      });
    }
  }
}
