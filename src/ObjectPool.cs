/*
 * Keeps copies of one template object for reuse: the constructor parks the template, inactive,
 * under a root; Spwan takes a free copy or instantiates a new one and places it, active, under a
 * given parent; and DeSpawn deactivates a copy and returns it to the free list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 对象池: copies of one template, reused after DeSpawn.
    /// </summary>
    public class ObjectPool
    {
        private Transform _Template;
        private Transform _Root;
        private List<Transform> _Free = new List<Transform>();

        public ObjectPool(Transform template, Transform root)
        {
            _Template = template;
            _Root = root;
            _Template.SetParent(_Root, false);
            _Template.gameObject.SetActive(false);
        }

        public Transform Spwan(Transform parent, Vector3 pos)
        {
            Transform item = null;
            // Unity objects that have been destroyed compare equal to null, so free entries
            // destroyed since their DeSpawn are dropped until a live copy turns up or the list
            // runs out.
            while (_Free.Count > 0 && item == null)
            {
                item = _Free[0];
                _Free.RemoveAt(0);
            }
            if (item == null)
            {
                item = Object.Instantiate(_Template.gameObject).transform;
            }
            // MainObjectPool finds the pool again by this name.
            item.name = _Template.name;
            item.SetParent(parent, false);
            item.localPosition = pos;
            item.gameObject.SetActive(true);
            return item;
        }

        public void DeSpawn(Transform item, bool parentChange)
        {
            item.gameObject.SetActive(false);
            if (parentChange)
            {
                item.SetParent(_Root, false);
            }
            if (!_Free.Contains(item))
            {
                _Free.Add(item);
            }
        }
    }
}
