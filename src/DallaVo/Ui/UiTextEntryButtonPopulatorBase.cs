using UnityEngine;

namespace DallaVo.Ui
{
    /// <summary>
    /// A button that takes text: a click opens the touch-screen keyboard with the current text, and the text
    /// the keyboard is done with becomes CurrentText and the node's text.
    /// </summary>
    public abstract class UiTextEntryButtonPopulatorBase : UiInteractablePopulator
    {
        [SerializeField, ExtendedSerialisationBehaviour.NullPrefabSerialisation]
        private UiDataStorageNodeTextEntryButton textEntryData;

        private TouchScreenKeyboard keyboard;

        public override UiDataStorageNode Node
        {
            get { return textEntryData; }
        }

        protected override UiDataStorageNodeInteractable InteractableData
        {
            get { return textEntryData; }
        }

        protected virtual bool Autocorrection { get { return true; } }
        protected virtual bool Multiline { get { return false; } }
        protected virtual int CharacterLimit { get { return 0; } }
        protected virtual TouchScreenKeyboardType KeyboardType
        {
            get { return TouchScreenKeyboardType.Default; }
        }

        public abstract string CurrentText { get; protected set; }

        public override void Register(UiDataStorageNode node)
        {
            // The cast throws InvalidCastException if the node is not a UiDataStorageNodeTextEntryButton.
            textEntryData = (UiDataStorageNodeTextEntryButton)node;
        }

        protected override void Refresh()
        {
            base.Refresh();

            if (pointerData != null)
            {
                pointerData = null;
                keyboard = TouchScreenKeyboard.Open(CurrentText, KeyboardType, Autocorrection, Multiline, characterLimit: CharacterLimit);
            }

            if (keyboard != null && keyboard.status == TouchScreenKeyboard.Status.Done)
            {
                CurrentText = keyboard.text;
                textEntryData.text.Value = CurrentText;
                keyboard = null;
            }
        }
    }
}
