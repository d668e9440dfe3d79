/*
 * Declares the app-log contract that the Android and editor bridges implement and LGAppLogService
 * forwards to. It covers flushing, user switching, header and common parameters, A/B lookup,
 * custom events and the device-related ID getters. It implements IDisposable so the owning service
 * can pass Dispose along.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    /// <summary>
    /// Every member is abstract, so threading and null handling are up to each implementation. The
    /// Android bridge posts some setters to the UI thread and runs getters inline; the editor
    /// bridge returns empty strings.
    /// </summary>
    public abstract class LGAbsApplog : IDisposable
    {
        //android flush
        public abstract void Android_Flush();

        //切换用户id
        //基础信息 切换用户id
        public abstract void SetUserUniqueID(string id);

        // 设置 Header 公参 custom Map<String, Object> value 仅支持基本类型
        // 基础信息 设置 Header 公参 custom Map<String, Object> value 仅支持基本类型
        public abstract void SetHeaderInfo(Dictionary<string, object> custom);

        // 获取 AbTest VID  在线下线联调使用
        // 基础信息 获取 AbTest VID 在线下线联调使用
        public abstract string GetAbConfig(string key, string defaultValue);

        // 自定义事件, 对应log_custom
        // 基础信息 自定义事件, 对应log_custom
        public abstract void OnEventV3(string label, string paramJson);

        // 获取 did，获取不到返回 0，sdk 初始化后会自动获取 did
        // 获取 did，获取不到返回 0，sdk 初始化后会自动获取 did
        public abstract string GetDid();

        // 获取 udid，sdk 初始化后会自动获取 did
        // （过时API) 获取 udid，sdk 初始化后会自动获取 did
        public abstract string GetUdid();

        // 获取 iid
        // 获取 iid
        public abstract string GetIid();

        // 获取 ssid
        // 获取 ssid
        public abstract string GetSsid();

        // 获取用户 ID
        // 获取用户自定义 ID
        public abstract string GetUserUniqueID();

        // 获取 client_udid
        // 获取 client_udid
        public abstract string GetClientUdid();

        // 获取 openudid
        // 获取 openudid
        public abstract string GetOpenUdid();

        // 设置公共参数, value 只支持基本类型
        // 设置公共参数, value 只支持基本类型
        public abstract void SetCommonHeader(string key, string value);

        // 删除公共参数, value 只支持基本类型
        // 删除公共参数, value 只支持基本类型
        public abstract void RemoveCommonHeader(string key);

        // （过时API) 设置渠道名
        // （过时API) 设置渠道名
        public abstract void SetChannel(string value);

        // 区域ID
        // 区域ID
        public abstract void SetZoneID(string value);

        // 服务器ID
        // 服务器ID
        public abstract void SetServerID(string value);

        // 开发者自定义开放平台账号ID
        // 开发者自定义开放平台账号ID
        public abstract void SetSdkOpenId(string value);

        // 用户类型,任意自定义的类型
        // 用户类型,任意自定义的类型
        public abstract void SetUserType(string value);

        // 角色ID
        // 角色ID
        public abstract void SetRoleID(string value);

        // 角色等级
        // 角色等级
        public abstract void SetUserLevel(string value);

        /// <summary>
        /// Abstract, so each bridge supplies its own cleanup, even an empty one.
        /// </summary>
        public abstract void Dispose();
    }
}
