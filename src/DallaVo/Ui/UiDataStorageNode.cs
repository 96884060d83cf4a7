using System;
using System.Collections.Generic;
using System.Reflection;
using DallaVo.DataManagement;
using DallaVo.Execution;
using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// Base of the UI nodes: their life in an asset, per-frame updates through the manager, and the values
    /// that populators show.
    /// </summary>
    public class UiDataStorageNode : DataStorageNode
    {
        /// <summary>
        /// The manager of the asset; null while the asset is not initialised.
        /// </summary>
        public UiManager Manager => ((UiDataStorageAsset)asset).Manager;

        public virtual void OnInitialise()
        {
        }

        /// <summary>
        /// Drops every update registration of this node.
        /// </summary>
        public virtual void OnShutdown()
        {
            foreach (UpdateType updateType in Enum.GetValues(typeof(UpdateType)))
            {
                Manager?.UnregisterForUpdate(this, updateType);
            }
        }

        /// <summary>
        /// Re-points this node's fields that reference an original in the map to the copy added in its place.
        /// </summary>
        public virtual void OnAddNode(ref ReferenceMap referenceMap)
        {
            for (var type = GetType(); type != typeof(UiDataStorageNode); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is UiDataStorageNode original && referenceMap.TryGetCopy(original, out var copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }

        public virtual void OnRemoveNode()
        {
        }

        public virtual UpdateState OnUpdate()
        {
            return UpdateState.Updating;
        }

        protected void RegisterForUpdate(UpdateType updateType)
        {
            Manager.RegisterForUpdate(this, updateType);
        }

        protected void UnregisterForUpdate(UpdateType updateType)
        {
            Manager.UnregisterForUpdate(this, updateType);
        }

        /// <summary>
        /// Maps each original node to the copy added in its place; whoever adds a group of nodes fills it as it
        /// adds them.
        /// </summary>
        public struct ReferenceMap
        {
            private Dictionary<UiDataStorageNode, UiDataStorageNode> copyMap;

            public void Add(UiDataStorageNode original, UiDataStorageNode copy)
            {
                copyMap ??= new Dictionary<UiDataStorageNode, UiDataStorageNode>();
                copyMap[original] = copy;
            }

            public bool TryGetCopy(UiDataStorageNode original, out UiDataStorageNode copy)
            {
                copy = null;
                return copyMap != null && copyMap.TryGetValue(original, out copy);
            }
        }

        /// <summary>
        /// A value that may be unassigned. Setting the value it already holds raises no change.
        /// </summary>
        [Serializable]
        public class NodeValue<T>
        {
            [SerializeField] private T value;
            [SerializeField] private bool assigned;

            public event Action changed;

            public bool Assigned => assigned;

            public T Value
            {
                get { return value; }
                set
                {
                    if (!assigned || !EqualityComparer<T>.Default.Equals(this.value, value))
                    {
                        this.value = value;
                        assigned = true;
                        changed?.Invoke();
                    }
                }
            }

            public void Unset()
            {
                if (assigned)
                {
                    value = default(T);
                    assigned = false;
                    changed?.Invoke();
                }
            }
        }

        [Serializable]
        public class BooleanValue : NodeValue<bool>
        {
        }

        [Serializable]
        public class FloatValue : NodeValue<float>
        {
        }

        [Serializable]
        public class StringValue : NodeValue<string>
        {
        }

        [Serializable]
        public class Vector3Value : NodeValue<Vector3>
        {
        }

        [Serializable]
        public class RectangleValue : NodeValue<Rect>
        {
        }

        [Serializable]
        public class ColourValue : NodeValue<Color>
        {
        }

        [Serializable]
        public class MaterialValue : NodeValue<Material>
        {
        }
    }
}
