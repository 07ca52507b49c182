/*
 * Visual-tree searches below a parent. The first overload returns the first descendant of type T
 * in depth-first order, or null. The second collects every descendant of type T.
 */
namespace At.Application.Model.Extensions
{
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;

  public static class DependencyObjectExtensions
  {
    public static T GetVisualChild<T>(this DependencyObject parent)
      where T : DependencyObject
    {
      T child = null;

      var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

      for (var i = 0; i < numVisuals; i++)
      {
        var v = (DependencyObject)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child == null)
        {
          // A child's whole subtree is searched before its next sibling, so a deeper match under
          // an earlier child wins.
          child = GetVisualChild<T>(v);
        }
        if (child != null)
        {
          break;
        }
      }

      return child;
    }

    /// <summary>
    /// The second parameter only selects this overload; its value is just passed down the
    /// recursion.
    /// </summary>
    public static List<T> GetVisualChild<T>(this DependencyObject parent, bool second)
      where T : DependencyObject
    {
      T child = null;
      var items = new List<T>();

      var numVisuals = VisualTreeHelper.GetChildrenCount(parent);

      for (var i = 0; i < numVisuals; i++)
      {
        var v = (DependencyObject)VisualTreeHelper.GetChild(parent, i);
        child = v as T;
        if (child != null)
        {
          items.Add(child);
        }
        items.AddRange(GetVisualChild<T>(v, second));
      }

      return items;
    }
  }
}
