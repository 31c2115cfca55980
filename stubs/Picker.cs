// Stand-in for the picker column (Picker.PickerScrollRect): its items are its children, laid out
// one under the other; the item at the middle is the selected one.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Picker
{
    public class PickerScrollRect : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        private int m_selected = -1;
        private float m_offset;

        /// <summary>Fires whenever the selection changes, by ScrollTo or by a drag.</summary>
        public event Action OnValueChanged;

        public int ItemCount
        {
            get { return transform.childCount; }
        }

        private float itemHeight
        {
            get { return ((RectTransform)transform.GetChild(0)).sizeDelta.y; }
        }

        public bool HasItem(string name)
        {
            return IndexOf(name) >= 0;
        }

        public Transform GetSelectedItem()
        {
            return m_selected >= 0 && m_selected < ItemCount ? transform.GetChild(m_selected) : null;
        }

        public bool ScrollTo(string name, bool immediate)
        {
            int index = IndexOf(name);
            if (index < 0)
                return false;
            Select(index);
            return true;
        }

        public void InitItems()
        {
            Layout();
        }

        public void FixLayout()
        {
            if (m_selected >= 0)
                m_offset = m_selected * itemHeight;
            Layout();
        }

        /// <summary>Copies the last item, names it and sets its Text to name, and appends it.</summary>
        public void AddDuplicateItemFromLast(string name)
        {
            GameObject item = Instantiate(transform.GetChild(ItemCount - 1).gameObject);
            item.name = name;
            item.GetComponent<Text>().text = name;
            item.transform.SetParent(transform, false);
            Layout();
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_offset += eventData.delta.y;
            Layout();
        }

        /// <summary>Selects the item nearest the middle.</summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            Select(Math.Clamp((int)Math.Round(m_offset / itemHeight), 0, ItemCount - 1));
        }

        private int IndexOf(string name)
        {
            for (int i = 0; i < ItemCount; i++)
            {
                if (transform.GetChild(i).name == name)
                    return i;
            }
            return -1;
        }

        private void Select(int index)
        {
            bool changed = index != m_selected;
            m_selected = index;
            FixLayout();
            if (changed && OnValueChanged != null)
                OnValueChanged();
        }

        private void Layout()
        {
            for (int i = 0; i < ItemCount; i++)
                transform.GetChild(i).localPosition = new Vector3(0, m_offset - i * itemHeight, 0);
        }
    }
}
