using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// A collection view over remote data that can also be paged, with direct add and remove.
    /// </summary>
    public interface IRemoteCollectionView : ICollectionView,IPagedCollectionView
    {
        void Add(object item);
        void Remove(object item);
        int Count { get; }  
    }

    /// <summary>
    /// Interface of collection views which represent remote queryable collection and support paging together with pagable
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IRemoteCollectionView<T>: IRemoteCollectionView,IEnumerable<T>
    {
        /// <summary>
        /// Typed overloads of the object-based Add and Remove.
        /// </summary>
        void Add(T item);
        void Remove(T item);
    }
}
