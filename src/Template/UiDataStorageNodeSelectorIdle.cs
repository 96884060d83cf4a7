/*
 * Closes the generic selectors over the idle manager's menu layout and menu state and a two-value
 * lock enum; the layout selector treats its enum as a bitmask.
 */
using DallaVo.Ui;

namespace Template
{
    public class UiDataStorageNodeSelectorIdleMenu : UiDataStorageNodeSelectorBitmaskEnumeration<IdleTemplateGameManager.MenuLayout>
    { }
    
    public class UiDataStorageNodeSelectorIdleMenuState : UiDataStorageNodeSelectorEnumeration<IdleTemplateGameManager.MenuState>
    { }
    
    public class UiDataStorageNodeSelectorIdleUnlock : UiDataStorageNodeSelectorEnumeration<UiDataStorageNodeSelectorIdleUnlock.State>
    { 
        public enum State
        {
            Locked = 0,
            Unlocked = 1,
        }
    }
}
