/*
 * Debug key tool. Pressing T logs the id and configured description of every task in the develop
 * task list. Pressing G dispatches a task-over signal for each id in ids.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Tiny;
using Tiny.Gamelogic;
using Tiny.Config;

public class TaskTool : MonoBehaviour
{
    public List<int> ids;

    // Update is called once per frame
    void Update()
    {

        if(Input.GetKeyDown(KeyCode.T))
        {
            foreach(TaskData item in TaskSysManager.Instance.developTaskList)
            {
                TaskListConfig config = ConfigManager.Instance.Get<TaskListConfig>(item.typeId);
                Debug.Log("targetLvByIdBuilding "+ item.id.ToString() + " " +config.TaskDec);
            }
        }



        if (Input.GetKeyDown(KeyCode.G))
        {
            foreach (int taskId in ids)
            {
                TaskSignal.TaskOverSignal.Dispatch(taskId);
            }
        }
    }
}
