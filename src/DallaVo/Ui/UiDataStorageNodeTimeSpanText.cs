/*
 * Text node that formats a TimeSpan as zero-padded minutes, seconds and milliseconds joined by
 * colons, with a bit mask choosing which parts appear. FormatText builds a composite format string
 * from the mask, fills it from Duration and hands the result to the base FormatText.
 */
using System;
using System.Text;

namespace DallaVo.Ui
{
    public class UiDataStorageNodeTimeSpanText : UiDataStorageNodeRawText
    {
        public enum TimeMask
        {
            None = 0,
            Milliseconds = 1,
            Seconds = 2,
            Minutes = 4,
            All = 7
        }

        private TimeSpan duration;
        /// <summary>
        /// All three parts are shown until ClearMask or AddMask changes the mask.
        /// </summary>
        private uint timeMask = (uint)TimeMask.All;

        public TimeSpan Duration
        {
            get { return duration; }
            set
            {
                duration = value;

                // When text holds a value, that same value is unset and assigned again, so it goes
                // through assignment with the new duration.
                if (text.Assigned)
                {
                    var currentText = text.Value;
                    text.Unset();
                    text.Value = currentText;
                }
            }
        }

        public void ClearMask()
        {
            timeMask = 0;
        }

        public void AddMask(TimeMask mask)
        {
            timeMask |= (uint)mask;
        }

        /// <summary>
        /// None is true only for an empty mask. Any other check needs every one of its bits set.
        /// </summary>
        private bool IsSet(TimeMask maskCheck)
        {
            if (maskCheck == TimeMask.None)
            {
                return timeMask == 0;
            }

            var bits = (uint)maskCheck;
            return (timeMask & bits) == bits;
        }

        protected override string FormatText(string originalText)
        {
            var builder = new StringBuilder();

            // With an empty mask the format string stays empty, so the base class receives "".
            if (!IsSet(TimeMask.None))
            {
                // Example: Minutes|Seconds with a duration of 1:05.250 builds "{0:00}:{1:00}",
                // giving "01:05". Seconds|Milliseconds builds "{1:00}:{2:00}", giving "05:250".
                var added = AddFormating(builder, TimeMask.Minutes, 0, false);
                // The OR carries an earlier part forward, so Minutes|Milliseconds still gets a
                // colon and builds "{0:00}:{2:00}".
                added = AddFormating(builder, TimeMask.Seconds, 1, added) || added;
                AddFormating(builder, TimeMask.Milliseconds, 2, added);
            }

            // TimeSpan.Minutes is the 0–59 component, so hours and days are never shown.
            var formattedText = string.Format(builder.ToString(), duration.Minutes, duration.Seconds, duration.Milliseconds);
            return base.FormatText(formattedText);
        }

        private bool AddFormating(StringBuilder stringBuilder, TimeMask mask, int index, bool addFormatSymbol)
        {
            var added = false;

            if (IsSet(mask))
            {
                if (addFormatSymbol)
                {
                    stringBuilder.Append(":");
                }

                stringBuilder.Append("{");
                stringBuilder.Append(index);
                stringBuilder.Append(":00}");
                added = true;
            }

            return added;
        }
    }
}
