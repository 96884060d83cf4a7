/*
 * Holds UI data nodes in nodeMap, keyed by node type name, and binds them to a UiManager for the
 * duration of a session. Initialise stores the manager and then calls OnInitialise on every node.
 * Shutdown calls OnShutdown on every node and then drops the manager. AddNode and RemoveNode edit
 * the map by building replacement arrays and run the node's add and remove hooks.
 */
using System;
using System.Collections.Generic;
using DallaVo.DataManagement;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiDataStorageAsset : DataStorageAsset, ExtendedSerialisationBehaviour.ISerialisationControl
    {
        [SerializeField] private bool globalData;
        [SerializeField] private bool persistentData;

        private UiManager uiManager;

        /// <summary>
        /// Both kinds of reference are allowed by the single globalData flag.
        /// </summary>
        public bool AllowPrefabReferences => globalData;
        public bool AllowNodeReferences => globalData;
        public bool Persistent => persistentData;
        public UiManager Manager => uiManager;

        public virtual void Initialise(UiManager ownerManager)
        {
            uiManager = ownerManager;

            // Every entry is cast to UiDataStorageNode, so an entry of any other type throws
            // InvalidCastException.
            foreach (var node in DataStorage)
            {
                ((UiDataStorageNode)node).OnInitialise();
            }
        }

        public virtual void Shutdown()
        {
            foreach (var node in DataStorage)
            {
                ((UiDataStorageNode)node).OnShutdown();
            }

            // The manager is cleared only after every node's OnShutdown has run.
            uiManager = null;
        }

        #region Editor Code

        public List<UiDataStorageNode> UiDataStorage => GetDataStorageList<UiDataStorageNode>();

        public override Type BaseNodeType => typeof(UiDataStorageNode);
        public override string[] NamePrefixList => new string[] {"DataStorage", "UiDataStorageNode", "UiData"};

        /// <summary>
        /// The name of TNode, not the runtime type of original, becomes the map key, and the result
        /// is cast back to TNode.
        /// </summary>
        public TNode AddNode<TNode>(ref UiDataStorageNode.ReferenceMap referenceMap, TNode original, string customIdentifier = null)
            where TNode : UiDataStorageNode
        {
            return (TNode)AddNode(ref referenceMap, typeof(TNode), original, customIdentifier);
        }

        /// <summary>
        /// Clones original with Instantiate and appends the clone to the array stored under
        /// nodeType.Name. If the key holds two nodes, it ends up holding a 3-element array with the
        /// clone last. The clone is then given this asset and the identifier, and it is returned
        /// after its hooks run.
        /// </summary>
        public UiDataStorageNode AddNode(ref UiDataStorageNode.ReferenceMap referenceMap, Type nodeType, UiDataStorageNode original, string customIdentifier = null)
        {
            var newNode = Instantiate(original);
            var nodeName = nodeType.Name;

            DataStorageNode[] array;
            // Arrays are replaced, never resized, so code still holding the previous array keeps
            // seeing the old contents.
            if (!nodeMap.TryGetValue(nodeName, out array))
            {
                array = new DataStorageNode[] { newNode };
            }
            else
            {
                var newArray = new DataStorageNode[array.Length + 1];
                Array.Copy(array, newArray, array.Length);
                newArray[array.Length] = newNode;
                array = newArray;
            }

            nodeMap[nodeName] = array;
            newNode.asset = this;
            newNode.customIdentifier = customIdentifier;

            // asset and customIdentifier are already set when OnAddNode runs, and OnInitialise
            // always runs after OnAddNode.
            newNode.OnAddNode(ref referenceMap);

            newNode.OnInitialise();

            return newNode;
        }

        /// <summary>
        /// Precondition: node must be stored under nodeType.Name. The indexer throws
        /// KeyNotFoundException when the key is absent. The node then gets OnRemoveNode, then
        /// OnShutdown, and is then destroyed.
        /// </summary>
        public void RemoveNode(Type nodeType, UiDataStorageNode node)
        {
            var nodeName = nodeType.Name;

            var array = nodeMap[nodeName];
            // With a single entry the whole key is removed without comparing that entry to node.
            if (array.Length == 1)
            {
                nodeMap.Remove(nodeName);
            }
            else
            {
                // Copies every entry except node into an array one shorter, keeping the original
                // order.
                var newArray = new DataStorageNode[array.Length - 1];
                var i = 0;

                foreach (var current in array)
                {
                    if (current != node)
                    {
                        newArray[i] = current;
                        ++i;
                    }
                }

                nodeMap[nodeName] = newArray;
            }

            node.OnRemoveNode();
            node.OnShutdown();

            Destroy(node);
        }

        #endregion
    }
}
