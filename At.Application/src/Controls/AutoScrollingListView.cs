using System.Collections.Specialized;
using System.Windows.Controls;

namespace At.Application.Controls
{
    /// <summary>A list of log lines that keeps its newest line in view.</summary>
    public class AutoScrollingListView : ListView
    {
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (e.Action == NotifyCollectionChangedAction.Add && Items.Count > 0)
                ScrollIntoView(Items[Items.Count - 1]);
        }
    }
}
