/*
 * Answers in a single call whether the device is real-name verified and whether the user is an
 * adult. Failures arrive as an LGSDKBaseResult carrying an error code and message.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public interface ILGDeviceRealNameVerifiedInfoCallback
    {
        /// <summary>
        /// 设备是否为实名注册设备bool
        /// true 实名注册设备，false 非实名注册设备
        /// </summary>
        /// <param name="isRealNameVerified"></param>
        /// <param name="isAdult"></param>
        void OnSuc(bool isRealNameVerified, bool isAdult);

        /// <summary>
        /// 接口调用失败 error code:
        /// 90001  设备还没有初始化，无法判断设备是否为实名设备
        /// 90002  云控中key值不存在或者数值为空异常
        /// 90003  安卓下为实名标签，不在上述两种之内属于error
        /// </summary>
        /// <param name="result"></param>
        void OnFail(LGSDKBaseResult result);
    } 
}
