namespace Velraren.Zalrivo.Util
{
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// This class provides implementation of caching using lookup.
    /// Eg.: If you need an cache objects that are same in case that they are same on the some property, you can use this.
    /// You need to implement method GetKeyInternal() which stands for generation of 'key' (property uniquely identifying the object)
    /// and stor it to the Key property.
    /// Then you can Get() concret instance using CacheLookupStorage. In storage Get() should be your own defined type implementing CacheLookup
    /// and it must implement GetKey too.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    public abstract class CacheLookup<TKey> where TKey : class
    {
        /// <summary>
        /// Computed on first access and cached. A null result from GetKeyInternal is recomputed on
        /// every access.
        /// </summary>
        private TKey _key = null;

        protected abstract TKey GetKeyInternal();

        public TKey Key
        {
            get
            {
                if (_key == null)
                {
                    this._key = this.GetKeyInternal();
                }
                return this._key;
            }
        }

        /// <summary>
        /// Hash and equality use only Key, so instances of different subclasses with equal keys are
        /// equal. Key must not change while an instance is stored.
        /// </summary>
        public override int GetHashCode()
        {
	        return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
	        var other = obj as CacheLookup<TKey>;
            if (other == null)
            {
                return false;
            }
            return this.Key.Equals(other.Key);
        }
    }

    public class CacheLookupStorage<TKey> where TKey : class
    {
        private readonly IDictionary<CacheLookup<TKey>, CacheLookup<TKey>> _storage;

        public CacheLookupStorage()
        {
            this._storage = new Dictionary<CacheLookup<TKey>, CacheLookup<TKey>>();
        }

        /// <summary>
        /// Returns the instance stored first for an equal key, adding source when none exists. A
        /// stored instance of another type with the same key makes the cast throw.
        /// </summary>
        public TChild Get<TChild>(TChild source) where TChild : CacheLookup<TKey>
        {
            lock (this._storage)
            {
                if (!this._storage.ContainsKey(source))
                {
                    this._storage[source] = source; 
                }
                return (TChild) this._storage[source];
            }
        }
    }
}
