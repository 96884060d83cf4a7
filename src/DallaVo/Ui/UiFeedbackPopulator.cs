/*
 * An abstract UiPopulator that adds nothing; subclasses supply Node, Register, Setup and Refresh.
 */
namespace DallaVo.Ui
{
    public abstract class UiFeedbackPopulator : UiPopulator
    {
    }
}
