/*
 * Text node that shows a countdown such as "1d 2h 3m 4s". In Epoch mode endTime is an absolute
 * time compared with Manager.EpochSeconds. In Relative and Duration modes it is the remaining
 * seconds, returned as is. Only Epoch mode registers for per-frame updates, where OnUpdate detects
 * the end, clears the timer and raises OnEndTimeReached. FormatText swaps the text for TimerText
 * unless disableAtZero applies.
 */
using System;
using DallaVo.Execution;
using UnityEngine;

namespace DallaVo.Ui
{
    public class UiDataStorageNodeTimer : UiDataStorageNodeRawText
    {
        private enum Mode
        {
            None,
            Epoch,
            Duration,
            Relative
        }

        private const int secondsPerMinute = 60;
        private const int secondsPerHour = 3600;
        private const int secondsPerDay = 86400;

        /// <summary>
        /// When days or hours are present, values 1 to 3 cap how many units appear. Any other value
        /// leaves the units unlimited.
        /// </summary>
        [SerializeField] private int unitLimit;
        /// <summary>
        /// When set, zero remaining passes the original text through instead of the timer text.
        /// </summary>
        [SerializeField] private bool disableAtZero;

        private Mode mode;
        private int endTime;

        public event Action OnEndTimeReached;

        /// <summary>
        /// Update registration changes only on a transition out of or into Epoch mode, so there is
        /// at most one registration.
        /// </summary>
        private Mode TimerMode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    if (mode == Mode.Epoch)
                    {
                        UnregisterForUpdate(UpdateType.Update);
                    }

                    mode = value;

                    if (mode == Mode.Epoch)
                    {
                        RegisterForUpdate(UpdateType.Update);
                    }
                }
            }
        }

        /// <summary>
        /// Read through Manager, so this is only usable after the asset has been initialised.
        /// </summary>
        private int CurrentTime => Manager.EpochSeconds;

        public int EndTime
        {
            set
            {
                endTime = value;
                TimerMode = Mode.Epoch;
            }
        }

        public void ClearEndTime()
        {
            // Switches to Relative mode with 0 remaining, which also unregisters updates when
            // Epoch mode was active.
            TimeRemaining = 0;
        }

        public int TimeRemaining
        {
            get
            {
                switch (TimerMode)
                {
                    case Mode.None:
                        return 0;
                    case Mode.Duration:
                    case Mode.Relative:
                        return endTime;
                    case Mode.Epoch:
                    {
                        // The value is clamped so it never goes negative: endTime 1000 at time
                        // 1200 gives 0.
                        var remaining = endTime - CurrentTime;
                        return remaining <= 0 ? 0 : remaining;
                    }
                    default:
                        throw new InvalidOperationException($"Unsupported mode: {TimerMode}");
                }
            }
            set
            {
                endTime = value;
                TimerMode = Mode.Relative;
            }
        }

        public int Duration
        {
            set
            {
                endTime = value;
                TimerMode = Mode.Duration;
            }
        }

        public string TimerText
        {
            get
            {
                var remaining = TimeRemaining;
                // Example: 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second.
                var days = remaining / secondsPerDay;
                remaining -= days * secondsPerDay;
                var hours = remaining / secondsPerHour;
                remaining -= hours * secondsPerHour;
                var minutes = remaining / secondsPerMinute;
                var seconds = remaining - minutes * secondsPerMinute;

                // Only exact boundaries are rewritten into the next smaller unit: 86400 becomes
                // 24h, 3600 becomes 60m, and 60 becomes 60s.
                if (days == 1 && hours == 0 && minutes == 0 && seconds == 0)
                {
                    hours = 24;
                    days = 0;
                }

                if (days == 0)
                {
                    if (hours == 1 && minutes == 0 && seconds == 0)
                    {
                        minutes = secondsPerMinute;
                        hours = 0;
                    }

                    if (hours == 0 && minutes == 1 && seconds == 0)
                    {
                        seconds = secondsPerMinute;
                        minutes = 0;
                    }
                }

                var showDays = days > 0;
                var showHours = hours > 0;
                var showMinutes = minutes > 0;
                // Zero remaining shows "0s" rather than an empty string.
                var showSeconds = seconds > 0 || TimeRemaining == 0;

                if (TimerMode == Mode.Duration)
                {
                    // Duration mode fills gaps only between shown units: 86430 gives "1d 0h 0m
                    // 30s", but 7200 gives "2h ".
                    showHours = showHours || showDays && (showMinutes || showSeconds);
                    showMinutes = showMinutes || showHours && showSeconds;
                }
                else
                {
                    // Other modes show every unit below the largest nonzero one, so 7200 gives "2h
                    // 0m 0s".
                    showHours |= showDays;
                    showMinutes |= showHours;
                    showSeconds |= showMinutes;
                }

                LimitUnits(ref showDays, ref showHours, ref showMinutes, ref showSeconds);

                return (showDays ? days + "d " : "")
                       + (showHours ? hours + "h " : "")
                       + (showMinutes ? minutes + "m " : "")
                       + (showSeconds ? seconds + "s" : "");
            }
        }

        /// <summary>
        /// Limit 1 keeps only the largest shown unit. Limit 2 keeps days and hours when days show,
        /// or drops only seconds when hours show, so 2h 3m 4s becomes "2h 3m ". Limit 3 drops
        /// seconds only when days show.
        /// </summary>
        private void LimitUnits(ref bool showDays, ref bool showHours, ref bool showMinutes, ref bool showSeconds)
        {
            switch (unitLimit)
            {
                case 1:
                    if (showDays)
                    {
                        showHours = showMinutes = showSeconds = false;
                    }
                    else if (showHours)
                    {
                        showMinutes = showSeconds = false;
                    }
                    else if (showMinutes)
                    {
                        showSeconds = false;
                    }

                    break;
                case 2:
                    if (showDays)
                    {
                        showMinutes = showSeconds = false;
                    }
                    else if (showHours)
                    {
                        showSeconds = false;
                    }

                    break;
                case 3:
                    if (showDays)
                    {
                        showSeconds = false;
                    }

                    break;
            }
        }

        public override UpdateState OnUpdate()
        {
            // ClearEndTime sets endTime to 0 and leaves Epoch mode, which unregisters this update,
            // so the event fires once per end time.
            if (endTime > 0 && CurrentTime >= endTime)
            {
                ClearEndTime();
                OnEndTimeReached?.Invoke();
            }

            return UpdateState.Updating;
        }

        protected override string FormatText(string originalText)
        {
            // Checked before TimerText is built, so at zero the original text is used.
            if (disableAtZero && TimeRemaining == 0)
            {
                return base.FormatText(originalText);
            }

            return base.FormatText(TimerText);
        }
    }
}
