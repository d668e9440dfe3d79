/*
 * Holder of the 3D camera that looks into the houses: it moves to the room being renovated or
 * viewed (hiding the outer walls between camera and room), back out to a house, turns around the
 * room by a quarter, and runs camera transitions (a wait, then the caller's action).
 */
using System;
using System.Collections;
using Tiny;
using Tiny.Gamelogic;
using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    private Camera m_camera;
    private float m_ratio = 1;

    public void Init(Camera camera)
    {
        m_camera = camera;
    }

    private void Awake()
    {
        RenovationSignal.RotCameraSignal.AddListener(RotCamera);
        RenovationSignal.TransitionCameraSignal.AddListener(TransitionCamera);
        RenovationSignal.RebuildFixWallSignal.AddListener(RebuildFixWall);
        RenovationSignal.Hide3DCameraSignal.AddListener(Hide3DCamera);
    }

    private void OnDestroy()
    {
        RenovationSignal.RotCameraSignal.RemoveListener(RotCamera);
        RenovationSignal.TransitionCameraSignal.RemoveListener(TransitionCamera);
        RenovationSignal.RebuildFixWallSignal.RemoveListener(RebuildFixWall);
        RenovationSignal.Hide3DCameraSignal.RemoveListener(Hide3DCamera);
    }

    /// <summary>
    /// 镜头远近与默认的比例
    /// </summary>
    public float GetCameraRatio()
    {
        return m_ratio;
    }

    /// <summary>
    /// 镜头看向房内
    /// </summary>
    public void LookAtInHouse(House house)
    {
        m_camera.gameObject.SetActive(true);
        Room room = house.containRoom;
        transform.position = room.transform.TransformPoint(new Vector3(room.size.x * 0.5f, 0, room.size.y * 0.5f));
        transform.eulerAngles = Vector3.zero;
        HideFixedWall(room);
    }

    /// <summary>
    /// 镜头看向房屋外观
    /// </summary>
    public void LookAtOutHouse(Transform house)
    {
        transform.position = house.position;
        transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 隐藏挡住镜头的外墙
    /// </summary>
    public void HideFixedWall(Room room)
    {
        foreach (GameObject wall in room.fixWallList)
        {
            wall.SetActive(false);
        }
    }

    /// <summary>
    /// 恢复外墙
    /// </summary>
    public void RebuildFixWall(Room room)
    {
        foreach (GameObject wall in room.fixWallList)
        {
            wall.SetActive(true);
        }
    }

    private void RotCamera()
    {
        transform.Rotate(0, 90, 0);
    }

    private void Hide3DCamera()
    {
        m_camera.gameObject.SetActive(false);
    }

    public void TransitionCamera(Action callback)
    {
        TransitionCamera(callback, 0);
    }

    /// <summary>
    /// 镜头过渡：停顿waitTime秒后执行callback
    /// </summary>
    public void TransitionCamera(Action callback, float waitTime)
    {
        StartCoroutine(Transition(callback, waitTime));
    }

    private IEnumerator Transition(Action callback, float waitTime)
    {
        if (waitTime > 0)
        {
            yield return new WaitForSeconds(waitTime);
        }
        else
        {
            yield return null;
        }
        callback?.Invoke();
    }
}
