/*
 * Records screen position, rectangle and rotation for any number of identified instances, and lets
 * another node track one of them. RegisterInstance creates or updates an entry in instanceMap and
 * raises registerInstanceEvent. A node that called FollowOtherElement is subscribed to that event
 * and copies the followed rectangle or position, plus an offset, into its own values.
 * UnfollowOtherElement and OnShutdown detach the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiDataStorageNodeTransform : UiDataStorageNode
    {
        public enum FollowMode
        {
            Rectangle,
            Position
        }

        public float screenPositionWeight = 1f;

        public RectangleValue screenRectangle;
        public Vector3Value screenPosition;
        public FloatValue rotation;

        private UiDataStorageNodeTransform followTransform;
        private FollowMode followMode;
        private Vector3 followScreenOffset;
        private string followId;

        /// <summary>
        /// Keyed by identifier. Null or empty identifiers are never stored.
        /// </summary>
        private Dictionary<string, Instance> instanceMap = new Dictionary<string, Instance>();

        /// <summary>
        /// NonSerialized keeps Unity from saving these scale fields with the node.
        /// </summary>
        [System.NonSerialized] public Camera scaleCamera;
        [System.NonSerialized] public Vector3 scaleOffset;
        [System.NonSerialized] public float scaleMultiplier;

        public event Action<string, UiDataStorageNodeTransform> registerInstanceEvent;

        public bool IsInFollowMode { get; private set; }

        /// <summary>
        /// Any earlier follow is dropped first, so only one subscription exists at a time. follow
        /// must not be null. Values are copied only when the followed node next registers an
        /// instance, not right away.
        /// </summary>
        public void FollowOtherElement(UiDataStorageNodeTransform follow, FollowMode mode, Vector3 screenOffset, string id = null)
        {
            UnfollowOtherElement();

            followTransform = follow;
            followMode = mode;
            followScreenOffset = screenOffset;
            followId = id;
            followTransform.registerInstanceEvent += UpdateFollowOtherElement;
            IsInFollowMode = true;
        }

        private void UpdateFollowOtherElement(string id, UiDataStorageNodeTransform transform)
        {
            if (transform != followTransform)
            {
                throw new InvalidOperationException("Got and event from a transform that isn't being followed");
            }

            switch (followMode)
            {
                case FollowMode.Rectangle:
                {
                    // With no followId, any instance registration copies the first instance's
                    // values, whichever id triggered the event.
                    if (string.IsNullOrEmpty(followId))
                    {
                        screenRectangle.Value = followTransform.FirstInstanceRectangle.Offset(followScreenOffset);
                    }
                    else if (id == followId)
                    {
                        screenRectangle.Value = followTransform.GetInstanceRectangle(followId).Offset(followScreenOffset);
                    }

                    break;
                }
                case FollowMode.Position:
                {
                    if (string.IsNullOrEmpty(followId))
                    {
                        screenPosition.Value = followTransform.FirstInstancePosition + followScreenOffset;
                    }
                    else if (id == followId)
                    {
                        screenPosition.Value = followTransform.GetInstancePosition(followId) + followScreenOffset;
                    }

                    break;
                }
                default:
                {
                    throw new ArgumentException($"Cannot update transform in this mode: {followMode}");
                }
            }
        }

        public void UnfollowOtherElement()
        {
            IsInFollowMode = false;
            
            // Detaching is harmless when nothing is followed, so the method can be called
            // repeatedly.
            if (followTransform != null && followTransform.registerInstanceEvent != null)
            {
                followTransform.registerInstanceEvent -= UpdateFollowOtherElement;
            }

            followTransform = null;
            followId = null;
        }

        public override void OnShutdown()
        {
            UnfollowOtherElement();

            // Clearing its own event stops notifications to every node that follows this one.
            registerInstanceEvent = null;

            base.OnShutdown();
        }

        public void RegisterInstance(string identifier, bool enabled, Vector3 screenPosition, Rect screenRectangle, float screenRotation)
        {
            // A null or empty identifier is ignored entirely and raises no event.
            if (!string.IsNullOrEmpty(identifier))
            {
                Instance instance;
                if (!instanceMap.TryGetValue(identifier, out instance))
                {
                    instance = new Instance();
                    instanceMap.Add(identifier, instance);
                }

                instance.enabled = enabled;
                instance.position = screenPosition;
                instance.rectangle = screenRectangle;
                instance.rotation = screenRotation;

                // Raised after the values are stored, so handlers read the new data.
                if (registerInstanceEvent != null)
                {
                    registerInstanceEvent(identifier, this);
                }
            }
        }

        /// <summary>
        /// Removal raises no event, so followers keep their last copied values.
        /// </summary>
        public void UnregisterInstance(string identifier)
        {
            if (!string.IsNullOrEmpty(identifier))
            {
                instanceMap.Remove(identifier);
            }
        }

        #region Get Instance Values

        /// <summary>
        /// Throws InvalidOperationException when no instance exists. Dictionary enumeration order
        /// decides which entry counts as first.
        /// </summary>
        private Instance FirstInstance => instanceMap.Values.First();

        public int InstanceCount => instanceMap.Count;

        public bool HasEnabledInstance()
        {
            return TryGetEnabledInstance(out _);
        }

        /// <summary>
        /// Returns the first enabled entry in key enumeration order, or null and false when none is
        /// enabled.
        /// </summary>
        public bool TryGetEnabledInstance(out string identifier)
        {
            foreach (var key in instanceMap.Keys)
            {
                if (instanceMap[key].enabled)
                {
                    identifier = key;
                    return true;
                }
            }

            identifier = null;
            return false;
        }

        public bool FirstInstanceEnabled => FirstInstance.enabled;
        public Vector3 FirstInstancePosition => FirstInstance.position;
        public Rect FirstInstanceRectangle => FirstInstance.rectangle;
        public float FirstInstanceRotation => FirstInstance.rotation;

        /// <summary>
        /// An unknown identifier throws KeyNotFoundException, as the other getters by identifier
        /// also do.
        /// </summary>
        public bool GetInstanceEnabled(string identifier)
        {
            return instanceMap[identifier].enabled;
        }

        public Vector3 GetInstancePosition(string identifier)
        {
            return instanceMap[identifier].position;
        }

        public Rect GetInstanceRectangle(string identifier)
        {
            return instanceMap[identifier].rectangle;
        }

        #endregion

        /// <summary>
        /// Being a class, an entry fetched from the map is changed in place by RegisterInstance.
        /// </summary>
        private class Instance
        {
            public bool enabled;
            public Vector3 position;
            public Rect rectangle;
            public float rotation;
        }
    }
}
