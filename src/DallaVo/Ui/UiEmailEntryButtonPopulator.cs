/*
 * Configures a text entry for email input: single-line, no autocorrection, a 254-character limit
 * and the email keyboard layout. Each time CurrentText is set, the value is checked with
 * EmailHelper, and the alert image is shown while the address fails validation.
 */
using DallaVo.Helper;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiEmailEntryButtonPopulator : UiTextEntryButtonPopulatorBase
    {
        [SerializeField]
        private DallaVoImage alertImage;

        private string currentText;

        protected override bool Setup()
        {
            // The alert stays hidden until text has been assigned and validated.
            if (alertImage != null)
                alertImage.enabled = false;
            return base.Setup();
        }
        protected override bool Autocorrection { get { return false; } }
        protected override bool Multiline { get { return false; } }
        protected override int CharacterLimit { get { return 254; } }
        protected override TouchScreenKeyboardType KeyboardType
        {
            get { return TouchScreenKeyboardType.EmailAddress; }
        }

        public override string CurrentText
        {
            get { return currentText; }
            protected set
            {
                currentText = value;
                // The field is passed by ref, so the helper can rewrite the stored text as well as
                // report whether it matched.
                bool match = EmailHelper.ValidateAddress(ref currentText);
                if (alertImage != null)
                    alertImage.enabled = !match;
            }
        }
    }
}
