// Stand-in for the EnhancedScroller plug-in (the modified API the game calls): a recycling list that asks its
// delegate for the number of cells and a cell view for each; cell views are instantiated from the prefab given and
// recycled on each reload. No scrolling or layout is drawn: every cell is active.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class SmallList<T>
    {
        readonly List<T> _items = new List<T>();
        public int Count { get { return _items.Count; } }
        public T this[int i] { get { return _items[i]; } }
        internal void Add(T item) { _items.Add(item); }
        internal void Remove(T item) { _items.Remove(item); }
        internal void Clear() { _items.Clear(); }
        internal List<T> Items { get { return _items; } }
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier = "";
        public int dataIndex;
        public int cellIndex;
        internal EnhancedScrollerCellView _prefab;
    }

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        bool _initialized;
        EnhancedScrollerCellView _requestedPrefab;

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public SmallList<EnhancedScrollerCellView> ActiveCellView { get; } = new SmallList<EnhancedScrollerCellView>();
        public SmallList<EnhancedScrollerCellView> RecycledCellViews { get; } = new SmallList<EnhancedScrollerCellView>();

        public void Initialize() { _initialized = true; }

        public bool IsInitialize() { return _initialized; }

        /// <summary>
        /// Always 0 here; the real scroller reports how far the list is scrolled.
        /// </summary>
        public float NormalizedScrollPosition { get { return 0f; } }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            foreach (var recycled in RecycledCellViews.Items)
                if (recycled._prefab == cellPrefab)
                {
                    RecycledCellViews.Remove(recycled);
                    recycled.gameObject.SetActive(true);
                    return recycled;
                }
            var view = Instantiate(cellPrefab, transform);
            view._prefab = cellPrefab;
            return view;
        }

        /// <summary>
        /// scrollPositionFactor is ignored; the real scroller jumps to that position after
        /// reloading.
        /// </summary>
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            foreach (var view in ActiveCellView.Items)
            {
                view.gameObject.SetActive(false);
                RecycledCellViews.Add(view);
            }
            ActiveCellView.Clear();
            if (Delegate == null) return;
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                var view = Delegate.GetCellView(this, i, i);
                view.dataIndex = i;
                view.cellIndex = i;
                ActiveCellView.Add(view);
            }
        }
    }
}
