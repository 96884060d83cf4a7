using UnityEngine.UI;

namespace DallaVo.Ui
{
    /// <summary>
    /// The project's image component.
    /// </summary>
    public class DallaVoImage : Image
    {
    }
}
