/*
 * Keeps a thread-safe map from keys to weakly held cache objects, so an entry does not keep its
 * value alive. Add stores or replaces the entry under the object's Key. GetCacheObject returns a
 * live target as it is. When the target has been collected, it asks the RefreshCacheObject
 * delegate for a fresh value and wraps that value in a private RefreshedCacheObject. Every access
 * to the map takes the same lock.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.Core.Cache
{
    public class CacheWeakManager 
    {
        /// <summary>
        /// Keys map to a WeakReference rather than to the object, so the garbage collector may
        /// reclaim a value while its key is still in the map.
        /// </summary>
        private IDictionary<object, WeakReference> _caches;
        private RefreshCacheObject _refreshReference;
        private object lockObject = new Object();

        public CacheWeakManager()
        {
            _caches = new Dictionary<object, WeakReference>();
        }

        public RefreshCacheObject RefreshReference
        {
            set { _refreshReference = value; }
        }

        public void Add(ICacheObject data)
        {
            lock (lockObject)
            {
                // The indexer assignment means a duplicate key replaces the earlier reference
                // instead of throwing.
                _caches[data.Key] = new WeakReference(data);
            }
        }

        public ICacheObject GetCacheObject(object key)
        {
            lock (lockObject)
            {
                WeakReference objReference;
                if (_caches.TryGetValue(key, out objReference))
                {
                    // With no refresh delegate set, a collected entry stays in the map and the
                    // call falls through to return null.
                    if (!objReference.IsAlive)
                    {
                        if (_refreshReference != null)
                        {
                            // The collected entry is rebuilt from the refreshed value; when no
                            // value comes back, the entry is removed.
                            object obj;
                            _refreshReference(key, out obj);
                            if (obj != null)
                            {
                                ICacheObject cacheObject = new RefreshedCacheObject(key);
                                cacheObject.Value = obj;
                                // The existing WeakReference is pointed at the new wrapper, so the
                                // key keeps its slot in the map.
                                objReference.Target = cacheObject;
                                return cacheObject;
                            }
                            _caches.Remove(key);
                            return null;
                        }
                    }
                    else
                        return (ICacheObject) objReference.Target;
                }
                return null;
            }
        }
        
        private class RefreshedCacheObject : ICacheObject
        {
            private readonly object _key;

            public RefreshedCacheObject(object key)
            {
                _key = key;
            }

            public object Key
            {
                get { return _key; }
            }

            public object Value { get; set; }
        }

        public void Clear()
        {
            lock (lockObject)
            {
                _caches.Clear();
            }
        }
    }

    public interface ICacheObject
    {
        object Key { get; }
        object Value { get; set; }
    }

    public delegate void RefreshCacheObject(object key, out object data);
}
