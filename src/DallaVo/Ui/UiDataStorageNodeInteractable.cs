/*
 * Holds what an interactable shows: whether presses work, plus colours, materials and text
 * materials for both the normal and disabled looks.
 */
namespace DallaVo.Ui
{
    public class UiDataStorageNodeInteractable : UiDataStorageNode
    {
        public BooleanValue pressEnabled;
        public ColourValue colour;
        public ColourValue disabledColour;
        public MaterialValue material;
        public MaterialValue disabledMaterial;
        public MaterialValue textMaterial;
        public MaterialValue disabledTextMaterial;
    }
}
