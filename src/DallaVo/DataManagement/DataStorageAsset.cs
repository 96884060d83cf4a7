/*
 * Keeps nodes grouped in arrays under string keys and offers them as one flat sequence, from which
 * GetDataStorageList picks the nodes of one type into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DallaVo.DataManagement
{
    /// <summary>
    /// Holds nodes in arrays keyed by the name of their type.
    /// </summary>
    public class DataStorageAsset : ScriptableObject
    {
        protected Dictionary<string, DataStorageNode[]> nodeMap = new Dictionary<string, DataStorageNode[]>();

        public IEnumerable<DataStorageNode> DataStorage => nodeMap.Values.SelectMany(array => array);

        public virtual Type BaseNodeType => typeof(DataStorageNode);

        /// <summary>
        /// With this empty list, GetDisplayName keeps a node's whole type name.
        /// </summary>
        public virtual string[] NamePrefixList => new string[0];

        public List<T> GetDataStorageList<T>() where T : DataStorageNode
        {
            return DataStorage.OfType<T>().ToList();
        }
    }
}
