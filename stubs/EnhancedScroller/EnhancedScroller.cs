// Replacement for the EnhancedScroller asset (EnhancedUI.EnhancedScroller): a vertical list that shows only the
// cells fitting its height from the scroll position, asking its Delegate for them and recycling cell views.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI
{
    public class SmallList<T> : List<T>
    {
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        // Cell views with the same identifier are recycled for one another (empty: the prefab's name).
        public string cellIdentifier;
        [NonSerialized] public int dataIndex;
        [NonSerialized] public int cellIndex;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate }

        // Gap between two cells.
        public float spacing;

        private IEnhancedScrollerDelegate _delegate;
        private bool _loadPending;
        private float _scrollPosition;
        private Transform _container;
        private float? _dragY;
        private float[] _starts = new float[0];
        private float[] _sizes = new float[0];
        private readonly List<EnhancedScrollerCellView> _active = new List<EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> _recycled = new List<EnhancedScrollerCellView>();

        // Setting it loads the cells on the next frame.
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set { _delegate = value; _loadPending = true; }
        }

        // Distance from the top of the list to the top of the view; setting it shows the cells there.
        public float ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                Measure();
                _scrollPosition = Mathf.Clamp(value, 0f, ScrollSize);
                ShowVisibleCells();
            }
        }

        // The most the list can scroll: its length less the view's height.
        public float ScrollSize
        {
            get
            {
                int n = _starts.Length;
                float length = n == 0 ? 0f : _starts[n - 1] + _sizes[n - 1];
                return Mathf.Max(0f, length - ViewHeight);
            }
        }

        public float ViewHeight
        {
            get { return GetComponent<RectTransform>().rect.height; }
        }

        // The child that holds the cells; it moves up by the scroll position.
        public Transform Container
        {
            get
            {
                if (_container == null)
                {
                    var go = new GameObject("Container", typeof(RectTransform));
                    go.transform.SetParent(transform, false);
                    _container = go.transform;
                }
                return _container;
            }
        }

        void Update()
        {
            if (_loadPending && _delegate != null)
                ScrollPosition = _scrollPosition;
            // A drag that starts on the list scrolls it (a drag up shows the cells below), as its ScrollRect does.
            Vector3 m = Input.mousePosition, c = transform.position;
            if (Input.GetMouseButtonDown(0))
                _dragY = Mathf.Abs(m.x - c.x) <= GetComponent<RectTransform>().rect.width / 2 && Mathf.Abs(m.y - c.y) <= ViewHeight / 2 ? m.y : (float?)null;
            else if (_dragY.HasValue && Input.GetMouseButton(0) && _delegate != null)
            {
                ScrollPosition = _scrollPosition + m.y - _dragY.Value;
                _dragY = m.y;
            }
        }

        // Asks the Delegate again for everything and shows the list from the top.
        public void ReloadData()
        {
            ScrollPosition = 0f;
        }

        // Scrolls so that the cell of dataIndex is at the top (moved by scrollerOffset of the view's height and
        // cellOffset of the cell's size), then calls jumpComplete.
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (_delegate == null)
                return;
            Measure();
            if (_starts.Length > 0)
            {
                dataIndex = Mathf.Clamp(dataIndex, 0, _starts.Length - 1);
                float position = _starts[dataIndex] - scrollerOffset * ViewHeight + cellOffset * _sizes[dataIndex];
                if (useSpacing && dataIndex > 0)
                    position -= spacing;
                ScrollPosition = position;
            }
            else
            {
                ScrollPosition = 0f;
            }
            if (jumpComplete != null)
                jumpComplete();
        }

        // A recycled view made from this prefab, or a new one; the scroller places it under its container.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            string id = string.IsNullOrEmpty(cellPrefab.cellIdentifier) ? cellPrefab.name : cellPrefab.cellIdentifier;
            EnhancedScrollerCellView view = _recycled.Find(v => v.cellIdentifier == id);
            if (view != null)
            {
                _recycled.Remove(view);
            }
            else
            {
                GameObject go = Instantiate(cellPrefab.gameObject);
                go.transform.SetParent(Container, false);
                view = go.GetComponent<EnhancedScrollerCellView>();
                view.cellIdentifier = id;
            }
            return view;
        }

        // Asks the Delegate for the number of cells and their sizes.
        private void Measure()
        {
            int n = _delegate == null ? 0 : _delegate.GetNumberOfCells(this);
            _starts = new float[n];
            _sizes = new float[n];
            float offset = 0f;
            for (int i = 0; i < n; i++)
            {
                _sizes[i] = _delegate.GetCellViewSize(this, i);
                _starts[i] = offset;
                offset += _sizes[i] + spacing;
            }
        }

        // Recycles all shown cells, then asks the Delegate for each cell that overlaps the view.
        private void ShowVisibleCells()
        {
            _loadPending = false;
            foreach (EnhancedScrollerCellView view in _active)
            {
                view.gameObject.SetActive(false);
                _recycled.Add(view);
            }
            _active.Clear();
            Container.localPosition = new Vector3(0f, _scrollPosition, 0f);
            if (_delegate == null)
                return;
            float bottom = _scrollPosition + ViewHeight;
            for (int i = 0; i < _starts.Length && _starts[i] < bottom; i++)
            {
                if (_starts[i] + _sizes[i] <= _scrollPosition)
                    continue;
                EnhancedScrollerCellView view = _delegate.GetCellView(this, i, i);
                view.dataIndex = i;
                view.cellIndex = i;
                view.transform.SetParent(Container, false);
                view.transform.localPosition = new Vector3(0f, -_starts[i], 0f);
                view.gameObject.SetActive(true);
                _active.Add(view);
            }
        }
    }
}
