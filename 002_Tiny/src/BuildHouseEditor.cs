/*
 * Ticking setting in the inspector makes the next Update set editor build type, create the
 * roomName house with tenant and outline room, close two screens, and enter build state for it.
 */
using Tiny;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

public class BuildHouseEditor : MonoBehaviour
{
    public string roomName = "House_2x3_75001";
    public bool setting;

    private void Update()
    {
        if (setting)
        {
            // Cleared first, so one tick runs the build once.
            setting = false;

            BuildManager.Instance.buildType = InBuildType.EditorType;
            var house = BuildManager.Instance.CreateHouse(roomName, isCreateTenant:true, isCreateOutlineRoom:true);
            UIManager.Instance.Close<MessageContext>(true, true);
            UIManager.Instance.Close<MainCityTopContext>(true, true);


            BuildManager.Instance.OnEnterBuildState(house);
        }
    }
}
