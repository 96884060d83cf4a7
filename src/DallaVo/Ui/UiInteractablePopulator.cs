/*
 * Drives a button and its linked images and texts from an interactable data node. Setup succeeds
 * only when both the button and InteractableData exist, and then Initialise builds the
 * pressable-state value. Depending on imageChangeFlags, it also builds enabled and disabled colour
 * and material values for the button's image and for each listed image and text. Refresh reads
 * those values, sets button.interactable, and then applies either the enabled or the disabled set
 * to each target. Clicks are kept in the protected pointerData and cleared when the component is
 * disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DallaVo.Ui 
{
	public abstract class UiInteractablePopulator : UiFeedbackPopulator, IPointerClickHandler, ISerializationCallbackReceiver
    {
        private UiPopulator.BooleanValue interactableValue;
        /// <summary>
        /// Values for the button's own image; only those whose flag is set and whose image exists
        /// are created, the rest stay null.
        /// </summary>
        private UiPopulator.ColourValue colourValue;
        private UiPopulator.MaterialValue materialValue;
        private UiPopulator.MaterialValue textMaterialValue;
        private UiPopulator.ColourValue disabledColourValue;
        private UiPopulator.MaterialValue disabledMaterialValue;
        private UiPopulator.MaterialValue disabledTextMaterialValue;
        private UiPopulator.BooleanValue stateValue;

        [SerializeField]
        protected Button button;
        [SerializeField, SingleFieldClass("image")]
        protected ImageReference[] imageList;
        [SerializeField, SingleFieldClass("text")]
		protected TextReference[] textList;

		/// <summary>
		/// Bit flags: Colour is 1 and Material is 2, so both together are 3.
		/// </summary>
		[Flags]
		public enum ImageChangeFlags
		{
			Colour = 1 << 0,
			Material = 1 << 1
		}

		/// <summary>
		/// Holds one image's values; they are filled by Initialise and marked NonSerialized, so
		/// each Initialise rebuilds them.
		/// </summary>
		[System.Serializable]
        protected class ImageReference
        {
            public DallaVoImage image;
            [NonSerialized]
            public UiPopulator.ColourValue colourValue;
            [NonSerialized]
            public UiPopulator.MaterialValue materialValue;
            [NonSerialized]
            public UiPopulator.ColourValue disabledColourValue;
            [NonSerialized]
            public UiPopulator.MaterialValue disabledMaterialValue;
        }

        [System.Serializable]
        protected class TextReference
        {
            public DallaVoTextMeshPro text;
            [NonSerialized]
            public UiPopulator.ColourValue colourValue;
            [NonSerialized]
            public UiPopulator.MaterialValue materialValue;
            [NonSerialized]
            public UiPopulator.ColourValue disabledColourValue;
            [NonSerialized]
            public UiPopulator.MaterialValue disabledMaterialValue;
        }

		/// <summary>
		/// Latest click event from OnPointerClick; OnDisable sets it back to null.
		/// </summary>
		protected PointerEventData pointerData;

		/// <summary>
		/// Serialized but hidden, and read only by OnAfterDeserialize to pick default flags.
		/// </summary>
		[SerializeField, HideInInspector]
		protected bool allowImageChanges;

		[SerializeField, EnumerationFlags]
		protected ImageChangeFlags imageChangeFlags;

		protected abstract UiDataStorageNodeInteractable InteractableData { get; }

        public void OnBeforeSerialize()
        {
        }

        public void OnAfterDeserialize()
        {
	        // Serialized data with allowImageChanges true but no flags is given both flags, so it
	        // still drives colour and material.
	        if(allowImageChanges && imageChangeFlags == default(ImageChangeFlags))
		        imageChangeFlags = ImageChangeFlags.Colour | ImageChangeFlags.Material;
        }

        protected override bool Setup() 
        { 
	        // Initialise and Refresh both dereference these, so returning false leaves every value
	        // unbuilt.
	        if(button != null && InteractableData != null)
	        {
        		Initialise();
		        return true;
	        }
	        
	        return false;
        }

        protected virtual void Initialise() 
        {
	        // The second argument is the button's interactable state at this moment.
	        interactableValue = new UiPopulator.BooleanValue(InteractableData.pressEnabled, button.interactable);
	        
	        // With no flags, only the interactable state is driven and no colour or material
	        // values are built.
	        if(imageChangeFlags != default(ImageChangeFlags))
	        {
		        var mainImage = button.image;
		        // Example: flags 2 (Material only) gives useColour false and useMaterial true;
		        // flags 3 sets both.
		        var useColour = (imageChangeFlags & ImageChangeFlags.Colour) == ImageChangeFlags.Colour;
		        var useMaterial = (imageChangeFlags & ImageChangeFlags.Material) == ImageChangeFlags.Material;
		        
		        if (mainImage != null)
		        {
			        if (useColour)
			        {
				        colourValue = new UiPopulator.ColourValue(InteractableData.colour, mainImage.color);
				        disabledColourValue = new UiPopulator.ColourValue(InteractableData.disabledColour, mainImage.color);
			        }

			        if (useMaterial)
			        {
				        // The enabled and disabled values take the same current material as their
				        // second argument.
				        materialValue = new UiPopulator.MaterialValue(InteractableData.material, mainImage.material);
				        disabledMaterialValue = new UiPopulator.MaterialValue(InteractableData.disabledMaterial, mainImage.material);
			        }
		        }
		        
		        // Runs whether or not the button has an image of its own.
		        foreach (var imageReference in imageList)
		        {
			        var image = imageReference.image;

			        if (useColour)
			        {
				        imageReference.colourValue = new UiPopulator.ColourValue(InteractableData.colour, image.color);
				        imageReference.disabledColourValue = new UiPopulator.ColourValue(InteractableData.disabledColour, image.color);
			        }

			        if (useMaterial)
			        {
				        imageReference.materialValue = new UiPopulator.MaterialValue(InteractableData.material, image.material);
				        imageReference.disabledMaterialValue = new UiPopulator.MaterialValue(InteractableData.disabledMaterial, image.material);
			        }
		        }
		        
		        foreach (var textReference in textList)
		        {
			        var text = textReference.text;

			        if (useColour)
			        {
				        textReference.colourValue = new UiPopulator.ColourValue(InteractableData.colour, text.color);
				        textReference.disabledColourValue = new UiPopulator.ColourValue(InteractableData.disabledColour, text.color);
			        }

			        if (useMaterial)
			        {
				        // Texts use the textMaterial entries and the text's OriginalMaterial
				        // rather than its current material.
				        textReference.materialValue = new UiPopulator.MaterialValue(InteractableData.textMaterial, text.OriginalMaterial);
				        textReference.disabledMaterialValue = new UiPopulator.MaterialValue(InteractableData.disabledTextMaterial, text.OriginalMaterial);
			        }
		        }
	        }
        }

		public virtual void OnPointerClick(PointerEventData eventData) 
        {
	        pointerData = eventData;
		}

        protected override void Refresh() 
        { 
	        // Read once, so the button and every target follow the same state within one Refresh.
	        var interactable = interactableValue.Value;
	        
	        button.interactable = interactable;

	        // These checks mirror Initialise, so a value skipped there because its flag was clear
	        // is not read here.
	        if(imageChangeFlags != default(ImageChangeFlags))
	        {
		        var mainImage = button.image;
		        var useColour = (imageChangeFlags & ImageChangeFlags.Colour) == ImageChangeFlags.Colour;
		        var useMaterial = (imageChangeFlags & ImageChangeFlags.Material) == ImageChangeFlags.Material;
		        
		        // Without an image, the button's own values were never built, so it is skipped.
		        if (mainImage != null)
		        {
			        if (interactable)
			        {
				        if (useColour)
					        mainImage.color = colourValue.Value;

				        if (useMaterial)
					        mainImage.material = materialValue.Value;
			        }
			        else
			        {
				        if (useColour)
					        mainImage.color = disabledColourValue.Value;

				        if (useMaterial)
					        mainImage.material = disabledMaterialValue.Value;
			        }
		        }
		        
		        foreach (var imageReference in imageList)
		        {
			        var image = imageReference.image;

			        if (interactable)
			        {
				        if (useColour)
					        image.color = imageReference.colourValue.Value;

				        if (useMaterial)
					        image.material = imageReference.materialValue.Value;
			        }
			        else
			        {
				        if (useColour)
					        image.color = imageReference.disabledColourValue.Value;

				        if (useMaterial)
					        image.material = imageReference.disabledMaterialValue.Value;
			        }
		        }

		        foreach (var textReference in textList)
		        {
			        var text = textReference.text;

			        if (interactable)
			        {
				        if (useColour)
					        text.color = textReference.colourValue.Value;

				        // The text material is applied through SetOverrideMaterial instead of a
				        // direct assignment.
				        if (useMaterial)
					        text.SetOverrideMaterial(textReference.materialValue.Value);
			        }
			        else
			        {
				        if (useColour)
					        text.color = textReference.disabledColourValue.Value;

				        if (useMaterial)
					        text.SetOverrideMaterial(textReference.disabledMaterialValue.Value);
			        }
		        }
	        }
        }
        
        protected override void OnDisable()
        {
	        // Drops the stored click before the base disable logic runs.
	        pointerData = null;
	        base.OnDisable();
        }
    }
}
