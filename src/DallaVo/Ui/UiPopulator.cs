using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// Shows a node on a game object. On enable it runs Setup, and again on later frames until Setup succeeds;
    /// once set up it refreshes at once, then on each change of an observed value when useObservers is true,
    /// else every frame.
    /// </summary>
    public abstract class UiPopulator : MonoBehaviour
    {
        private bool isSetup;

        public abstract UiDataStorageNode Node { get; }

        public abstract void Register(UiDataStorageNode node);

        protected abstract bool Setup();

        protected abstract void Refresh();

        protected virtual bool useObservers
        {
            get { return false; }
        }

        protected virtual void RegisterObservers()
        {
        }

        protected virtual void UnregisterObservers()
        {
        }

        protected void RegisterForObservation<T>(ObservedValue<T> value)
        {
            value.nodeValue.changed += Refresh;
        }

        protected void UnregisterForObservation<T>(ObservedValue<T> value)
        {
            value.nodeValue.changed -= Refresh;
        }

        public virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
            TrySetup();
        }

        protected virtual void Update()
        {
            if (!isSetup)
            {
                TrySetup();
            }
            else if (!useObservers)
            {
                Refresh();
            }
        }

        protected virtual void OnDisable()
        {
            if (isSetup && useObservers)
            {
                UnregisterObservers();
            }

            isSetup = false;
        }

        private void TrySetup()
        {
            isSetup = Setup();

            if (isSetup)
            {
                if (useObservers)
                {
                    RegisterObservers();
                }

                Refresh();
            }
        }

        /// <summary>
        /// A node value as the populator shows it: the node's value when assigned, else the default the
        /// populator passed in.
        /// </summary>
        public abstract class ObservedValue<T>
        {
            internal readonly UiDataStorageNode.NodeValue<T> nodeValue;
            private readonly T defaultValue;

            protected ObservedValue(UiDataStorageNode.NodeValue<T> nodeValue, T defaultValue)
            {
                this.nodeValue = nodeValue;
                this.defaultValue = defaultValue;
            }

            public T Value => nodeValue.Assigned ? nodeValue.Value : defaultValue;
        }

        public class BooleanValue : ObservedValue<bool>
        {
            public BooleanValue(UiDataStorageNode.BooleanValue nodeValue, bool defaultValue) : base(nodeValue, defaultValue)
            {
            }
        }

        public class ColourValue : ObservedValue<Color>
        {
            public ColourValue(UiDataStorageNode.ColourValue nodeValue, Color defaultValue) : base(nodeValue, defaultValue)
            {
            }
        }

        public class MaterialValue : ObservedValue<Material>
        {
            public MaterialValue(UiDataStorageNode.MaterialValue nodeValue, Material defaultValue) : base(nodeValue, defaultValue)
            {
            }
        }
    }
}
