using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.IO;

namespace Melreza.WebStore.Extranet.Web.UI
{
    /// <summary>
    /// Defines an IHierarchicalEnumerable for a generic treenode.
    /// </summary>
    /// <typeparam name="TElement">Type of elements present in the collection</typeparam>
    /// <typeparam name="TKey">Type of the identifier. Must be comparable.</typeparam>
    public sealed class LinqNodeCollection<TElement, TKey> : IHierarchicalEnumerable
    {
        /// <summary>
        /// Defines an IHierarchyData element inside a particular IHierarchicalEnumerable.
        /// </summary>
        public sealed class LinqNode : IHierarchyData
        {
            /// <summary>
            /// Stays null until first needed, then holds a deferred query that is re-run on every
            /// enumeration.
            /// </summary>
            IEnumerable<TElement> _children;
            IEnumerable<TElement> _allElements;
            TElement _element;
            Func<TElement, TKey> _getCurrentID;
            Func<TElement, TKey> _getParentID;
            Func<TElement, string> _getPath;
            Func<TElement, string> _getType;
            TKey _rootValue;
            Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode> _addedElements;

            object _lock = new object();

            internal LinqNode(
                IEnumerable<TElement> allElements,
                TElement element,
                Func<TElement, TKey> getCurrentID,
                Func<TElement, TKey> getParentID,
                Func<TElement, string> getPath,
                Func<TElement, string> getType,
                Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode> addedElements,
                TKey rootValue)
            {
                _allElements = allElements;
                _element = element;
                _getCurrentID = getCurrentID;
                _getParentID = getParentID;
                _getPath = getPath;
                _getType = getType;
                _rootValue = rootValue;
                _addedElements = addedElements;
            }

            /// <summary>
            /// Retrieve the children of the element
            /// </summary>
            /// <returns></returns>
            public IHierarchicalEnumerable GetChildren()
            {
                ensureGetChildren();
                return new LinqNodeCollection<TElement, TKey>(_allElements, _children, _getCurrentID, _getParentID, _getType, _getPath, _addedElements, _rootValue);
            }

            /// <summary>
            /// Retrieve the parent of the element
            /// </summary>
            /// <returns></returns>
            public IHierarchyData GetParent()
            {
                // Navigation only goes downward; any control that asks for a parent throws.
                throw new NotSupportedException();
            }

            /// <summary>
            /// Checks if the element have children
            /// </summary>
            public bool HasChildren
            {
                get
                {
                    ensureGetChildren();
                    // Count() runs a full scan of all elements each time it is read.
                    return _children.Count() > 0;
                }
            }

            /// <summary>
            /// Gets the elements of the node.
            /// </summary>
            public object Item
            {
                get
                {
                    return _element;
                }
            }

            /// <summary>
            /// Retrieve the path to access the item
            /// </summary>
            public string Path
            {
                get
                {
                    return _getPath(_element);
                }
            }

            /// <summary>
            /// Return the element type
            /// </summary>
            public string Type
            {
                get
                {
                    return _getType.Invoke(_element);
                    
                }
            }

            //Calculates the children just before the first Get children to save memory
            private void ensureGetChildren()
            {
                // The lock keeps concurrent callers from building the query twice.
                lock (_lock)
                {
                    if (_children == null)
                    {
                        // The comparison calls Equals on the current id, so a null id throws a
                        // NullReferenceException.
                        _children = _allElements.Where(e => _getCurrentID(_element).Equals(_getParentID(e)));
                    }
                }

            }
        }

        /// <summary>
        /// Initialize a root collection
        /// </summary>
        /// <param name="originalElements"></param>
        /// <param name="getCurrentID"></param>
        /// <param name="getParentID"></param>
        /// <param name="getType"></param>
        /// <param name="getPath"></param>
        /// <param name="addedElements"></param>
        /// <param name="rootValue"></param>
        public LinqNodeCollection(
            IEnumerable<TElement> originalElements,
            Func<TElement, TKey> getCurrentID,
            Func<TElement, TKey> getParentID,
            Func<TElement, string> getType,
            Func<TElement, string> getPath,
            Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode> addedElements,
            TKey rootValue)
            : this(originalElements, originalElements, getCurrentID, getParentID, getType, getPath, addedElements, rootValue)
        {
            //This collection is a root collection
            _isRootCollection = true;
        }

        /// <summary>
        /// Only a root collection filters by rootValue; child collections are already filtered by
        /// parent id.
        /// </summary>
        bool _isRootCollection = false;
        TKey _rootValue = default(TKey);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="originalElements"></param>
        /// <param name="currentElements"></param>
        /// <param name="getCurrentID"></param>
        /// <param name="getParentID"></param>
        /// <param name="getType"></param>
        /// <param name="getPath"></param>
        /// <param name="addedElements"></param>
        /// <param name="rootValue"></param>
        private LinqNodeCollection(
            IEnumerable<TElement> originalElements,
            IEnumerable<TElement> currentElements,
            Func<TElement, TKey> getCurrentID,
            Func<TElement, TKey> getParentID,
            Func<TElement, string> getType,
            Func<TElement, string> getPath,
            Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode> addedElements,
            TKey rootValue)
        {
            _currentElements = currentElements;
            _originalElements = originalElements;
            _getCurrentID = getCurrentID;
            _getParentID = getParentID;
            _getPath = getPath;
            _getType = getType;
            _addedElements = addedElements;
            _rootValue = rootValue;
        }

        IEnumerable<TElement> _currentElements;
        IEnumerable<TElement> _originalElements;
        Func<TElement, TKey> _getCurrentID;
        Func<TElement, TKey> _getParentID;
        Func<TElement, string> _getType;
        Func<TElement, string> _getPath;
        /// <summary>
        /// Shared by every collection and node in one tree; it records elements already wrapped so
        /// that none is yielded twice, which also stops cycles from looping forever.
        /// </summary>
        Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode> _addedElements;

        /// <summary>
        /// Create an hierarchical "container" for an element.
        /// </summary>
        /// <param name="enumeratedItem">The element</param>
        public IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            LinqNode n = new LinqNode(
                _originalElements,
                (TElement)enumeratedItem,
                _getCurrentID,
                _getParentID,
                _getPath,
                _getType,
                _addedElements,
                _rootValue
                );
            // Add throws if the same id is wrapped twice, so ids must be unique and one dictionary
            // must not be reused for a second binding.
            _addedElements.Add(_getCurrentID((TElement)enumeratedItem), n);
            return n;
        }

        /// <summary>
        /// Retrieve an enumerator
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (TElement ele in _currentElements)
            {
                if (_isRootCollection)
                {
                    // At the root only elements whose parent id equals rootValue are yielded; for
                    // example, with rootValue 0 only items whose parent is 0 are listed.
                    if (object.Equals(_getParentID(ele), _rootValue) == false)
                    {
                        continue;
                    }
                }

                // Elements already turned into nodes are skipped, so an element reached again
                // under another parent is not shown twice.
                if (!_addedElements.ContainsKey(_getCurrentID(ele)))
                {
                    yield return ele;
                }
            }
        }
    }
}
