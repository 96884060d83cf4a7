/*
 * Node that stores a checkbox state. OnTickedChanged writes ticked and then notifies either
 * tickedAction subscribers or, when there are none, the manager through a UiToggleNotification.
 */
using System;

namespace DallaVo.Ui
{
    public class UiDataStorageNodeToggle : UiDataStorageNode
    {
        public BooleanValue ticked;

        public event Action<bool> tickedAction;

        public void OnTickedChanged(bool value)
        {
            var triggerNotification = true;
            ticked.Value = value;

            // Any subscriber replaces the manager notification, so both are never sent for one
            // change.
            if (tickedAction != null)
            {
                tickedAction(value);
                triggerNotification = false;
            }

            if (triggerNotification)
            {
                Manager.Trigger(new UiToggleNotification(this, value));
            }
        }
    }
}
