/*
 * A vertical list bound to data: UpdateData makes one item per BindingData entry from the item
 * template, sizes it with ItemSize, stacks it under the one before and fills it with UpdateItem.
 * The content's height is the sum of the items' heights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LightCore {
    public class ScrollView : ScrollRect {
        public RectTransform itemTemplate;

        public IList BindingData;
        public Func<int, Vector2> ItemSize;
        public Action<int, object, RectTransform> UpdateItem;

        [NonSerialized]
        private List<GameObject> items = new List<GameObject>();

        /// <summary>
        /// keepPosition leaves the scroll position as it is; otherwise the list shows from its top.
        /// </summary>
        public void UpdateData(bool keepPosition = false) {
            foreach (var item in items) {
                Destroy(item);
            }
            items.Clear();
            itemTemplate.gameObject.SetActive(false);

            float height = 0;
            for (int i = 0; i < BindingData.Count; i++) {
                GameObject item = Instantiate(itemTemplate.gameObject);
                item.name = itemTemplate.name + i;
                item.transform.SetParent(content);
                item.SetActive(true);
                items.Add(item);

                RectTransform itemTfm = item.transform as RectTransform;
                Vector2 size = ItemSize(i);
                itemTfm.sizeDelta = size;
                itemTfm.localPosition = new Vector3(0, -height, 0);
                height += size.y;
                UpdateItem(i, BindingData[i], itemTfm);
            }

            content.sizeDelta = new Vector2(content.sizeDelta.x, height);
            if (!keepPosition) {
                verticalNormalizedPosition = 1;
            }
        }
    }
}
