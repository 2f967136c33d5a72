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
            Transform obj = null;
            while (_Free.Count > 0 && obj == null)
            {
                obj = _Free[0];
                _Free.RemoveAt(0);
            }
            if (obj == null)
            {
                obj = Object.Instantiate(_Template.gameObject).transform;
            }
            // MainObjectPool finds the pool again by this name.
            obj.name = _Template.name;
            obj.SetParent(parent, false);
            obj.localPosition = pos;
            obj.gameObject.SetActive(true);
            return obj;
        }

        public void DeSpawn(Transform obj, bool parentChange)
        {
            obj.gameObject.SetActive(false);
            if (parentChange)
            {
                obj.SetParent(_Root, false);
            }
            if (!_Free.Contains(obj))
            {
                _Free.Add(obj);
            }
        }
    }
}
