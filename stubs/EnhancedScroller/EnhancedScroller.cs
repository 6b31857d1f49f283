// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller): a horizontal list. ReloadData asks
// the delegate for one cell view per data row, names it "<prefab name>_<dataIndex>" under the
// scroller and lays the cells along x by their sizes. ScrollPosition moves the cells and drives
// an optional scrollbar.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum CellViewPositionEnum
        {
            Before,
            After
        }

        public Scrollbar scrollbar;

        private readonly List<EnhancedScrollerCellView> _cells = new List<EnhancedScrollerCellView>();
        private readonly List<float> _offsets = new List<float>();
        private float _scrollPosition;

        public IEnhancedScrollerDelegate Delegate { get; set; }

        public float ScrollPosition
        {
            get { return _scrollPosition; }
            set
            {
                float max = MaxScrollPosition();
                _scrollPosition = Math.Max(0f, Math.Min(value, max));

                for (int i = 0; i < _cells.Count; i++)
                {
                    if (_cells[i] == null)
                        continue;
                    Vector3 position = _cells[i].transform.localPosition;
                    _cells[i].transform.localPosition = new Vector3(_offsets[i] - _scrollPosition, position.y, position.z);
                }

                if (scrollbar != null)
                    scrollbar.value = max > 0f ? _scrollPosition / max : 0f;
            }
        }

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in _cells)
            {
                if (cell != null)
                    Destroy(cell.gameObject);
            }
            _cells.Clear();
            _offsets.Clear();

            if (Delegate != null)
            {
                int count = Delegate.GetNumberOfCells(this);
                float offset = 0f;
                for (int i = 0; i < count; i++)
                {
                    // Asks for a view for every row at once, where EnhancedScroller creates views
                    // only for the rows in sight and recycles them as it scrolls.
                    EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                    if (cell != null)
                    {
                        if (cell.transform.parent != transform)
                            cell.transform.SetParent(transform);
                        cell.gameObject.name += "_" + i;
                    }
                    _cells.Add(cell);
                    _offsets.Add(offset);
                    offset += Delegate.GetCellViewSize(this, i);
                }
            }

            ScrollPosition = _scrollPosition;
        }

        // A new cell view under the scroller, named after its prefab.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            // Always instantiates a new view, where EnhancedScroller first reuses a recycled view
            // with the prefab's cellIdentifier.
            EnhancedScrollerCellView cell = Instantiate(cellPrefab, transform);
            cell.gameObject.name = cellPrefab.gameObject.name;
            return cell;
        }

        public float GetScrollPositionForCellViewIndex(int cellViewIndex, CellViewPositionEnum insertPosition)
        {
            if (Delegate == null)
                return 0f;

            int count = Delegate.GetNumberOfCells(this);
            float position = 0f;
            for (int i = 0; i < cellViewIndex && i < count; i++)
                position += Delegate.GetCellViewSize(this, i);

            if (insertPosition == CellViewPositionEnum.After && cellViewIndex >= 0 && cellViewIndex < count)
                position += Delegate.GetCellViewSize(this, cellViewIndex);

            return position;
        }

        private float MaxScrollPosition()
        {
            float total = 0f;
            if (Delegate != null)
            {
                int count = Delegate.GetNumberOfCells(this);
                for (int i = 0; i < count; i++)
                    total += Delegate.GetCellViewSize(this, i);
            }

            RectTransform rectTransform = GetComponent<RectTransform>();
            float viewport = rectTransform != null ? rectTransform.rect.width : 0f;
            return Math.Max(0f, total - viewport);
        }
    }
}
