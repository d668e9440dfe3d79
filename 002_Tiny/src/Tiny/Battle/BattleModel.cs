/*
 * Keeps the client-side cache of the server's buildings, apartments, services, tenants and
 * development nodes for the battle scene, plus local per-building and per-tenant wrapper objects.
 * Each public Req method builds a protobuf request and sends it through NetManager. The matching
 * Resp handler, bound to the message id in Awake, decodes the reply, updates the cached lists and
 * dispatches signals so views, tasks and guides can react. Upgrade-style replies replace the
 * cached entry that has the same id instead of editing it in place. Read helpers hand out the
 * cached lists, and counting helpers combine them with config tables to work out population
 * limits, coin rewards and completion state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cocosocket4unity;
using DG.Tweening;
using MonoEngine;
using ProtoVO;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Network;
using UnityEngine;

namespace Tiny.Battle
{
    public class BattleModel : MonoSingleton<BattleModel>
    {
        //租客数据
        private Dictionary<int, BuildData2D> buildDataDic = new Dictionary<int, BuildData2D>();
        /// <summary>
        /// Keyed by tenant eId, filled lazily by GetTenantData and emptied one tenant at a time by
        /// RemoveTenantData. The key is the server tenant id at the moment the wrapper is created.
        /// </summary>
        private Dictionary<int, TenantData2D> tenantDataDic = new Dictionary<int, TenantData2D>();

        //服务器下发的建筑列表
        private List<BusinessBuildingData> serverBuildDatas = new List<BusinessBuildingData>();
        //服务器下发的公寓列表
        private List<ApartmentData> serverApartmentDatas = new List<ApartmentData>();
        //服务器下发的服务列表
        private List<ServiceData> serverServiceInfos = new List<ServiceData>();
        //服务器下发的租客需求列表
        private List<TenantDemand> tenantDatas = new List<TenantDemand>();
        //服务器下发的研发列表
        private List<DevelopData> developDatas = new List<DevelopData>();
        //服务器下发的已解锁发展阶段
        private List<int> developStages = new List<int>();

        /// <summary>
        /// Binds each message id to one Resp handler, so a reply with that id from NetManager is
        /// routed to the matching method below.
        /// </summary>
        protected void Awake()
        {
            NetManager.Instance.AddMsgEvent(Game.BUILDING_BUSINESS_LIST, RespServerBuildDatas);//主题建筑列表
            NetManager.Instance.AddMsgEvent(Game.BUILDING_BUSINESS_UPGRADE, RespBuildUpgrade); //主题建筑升级操作
            NetManager.Instance.AddMsgEvent(Game.BUILDING_APARTMENT_LIST, RespApartmentDatas);//公寓列表
            NetManager.Instance.AddMsgEvent(Game.BUILDING_APARTMENT_UPGRADE, RespApartmentUpgrade);//公寓升级操作
            NetManager.Instance.AddMsgEvent(Game.BUILDING_APARTMENT_LAYOUT, RespSaveFurnitureData);//公寓家具摆放保存
            NetManager.Instance.AddMsgEvent(Game.BUILDING_SERVICE_INFO_LIST, RespServiceInfoDatas);//员工服务信息
            NetManager.Instance.AddMsgEvent(Game.DEMAND_TENANTS_LIST, RespTenantDatas);//租客信息
            NetManager.Instance.AddMsgEvent(Game.DEMAND_RECRUIT_TENANT, RespRecruitTenant);//招募租客
            NetManager.Instance.AddMsgEvent(Game.DEMAND_OPERATE_DEMAND, RespTenantOperateDemand);//租客操作需求
            NetManager.Instance.AddMsgEvent(Game.DEMAND_COMPLETE_TENANT_DEMANDS, RespCompleteTenantDemand);//租客操作需求
            NetManager.Instance.AddMsgEvent(Game.BUILDING_SERVICE_SKILL_EXP, RespServiceSkillExp);//服务技能经验
            NetManager.Instance.AddMsgEvent(Game.DEVELOP_LIST, RespDevelopList);//获取研发列表
            NetManager.Instance.AddMsgEvent(Game.DEVELOP_ACTIVE, RespActiveDevelop);//激活节点
            NetManager.Instance.AddMsgEvent(Game.DEVELOP_STAGE_ACTIVE, RespActiveDevelopStage);//激活阶段
        }

        void Update()
        {
        }

        /// <summary>
        /// Unbinds the message ids listed below so that NetManager no longer routes those replies
        /// to this component.
        /// </summary>
        private void OnDestroy()
        {
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_BUSINESS_LIST);
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_BUSINESS_UPGRADE);
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_APARTMENT_LIST);
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_APARTMENT_UPGRADE);
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_APARTMENT_LAYOUT);
            NetManager.Instance.RemoveMsgEvent(Game.BUILDING_SERVICE_INFO_LIST);
            NetManager.Instance.RemoveMsgEvent(Game.DEMAND_TENANTS_LIST);
            NetManager.Instance.RemoveMsgEvent(Game.DEMAND_RECRUIT_TENANT);
            NetManager.Instance.RemoveMsgEvent(Game.DEMAND_OPERATE_DEMAND);
            NetManager.Instance.RemoveMsgEvent(Game.DEMAND_COMPLETE_TENANT_DEMANDS);
        }

        /// <summary>
        /// Empties every cached list and both wrapper dictionaries but leaves the message handlers
        /// bound, so later replies fill the lists again from scratch.
        /// </summary>
        public void Clear()
        {
            buildDataDic.Clear();
            tenantDataDic.Clear();

            serverBuildDatas.Clear();
            serverApartmentDatas.Clear();
            serverServiceInfos.Clear();
            tenantDatas.Clear();

            developDatas.Clear();
            developStages.Clear();
        }


        #region server
        /// <summary>
        /// 向服务器获取所有建筑信息
        /// </summary>
        public void ReqServerBuildDatas()
        {
            C2SBusinessBuildingList req = new C2SBusinessBuildingList();
            NetManager.Instance.Send(Game.BUILDING_BUSINESS_LIST, 0, req);
            Debug.LogWarning("Server 请求所有主题建筑数据!");
        }

        private void RespServerBuildDatas(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CBusinessBuildingList>(msg);
            // Full replace: clearing first makes the list match the reply exactly. The same list
            // instance is passed to onCreatBuilds, so a listener that keeps the reference sees
            // later replacements too.
            serverBuildDatas.Clear();
            serverBuildDatas.AddRange(resp.businessBuildingList);
            Debug.LogWarning("Server 返回所有主题建筑列表 count=" + serverBuildDatas.Count);
            BattleServerSignal.onCreatBuilds.Dispatch(serverBuildDatas);
        }

        /// <summary>
        /// 向服务器请求建筑升级操作或者是解锁
        /// </summary>
        /// <param name="action">0：升级 1：解锁</param>
        public void ReqBuildUpgrade(int typeId, int action)
        {
            C2SBusinessBuildingUpgrade req = new C2SBusinessBuildingUpgrade();
            req.buildingId = typeId;
            req.action = action;
            NetManager.Instance.Send(Game.BUILDING_BUSINESS_UPGRADE, 0, req);

            // Only action values 0 and 1 are logged; the request is sent for any value.
            if (action == 0)
            {
                Debug.LogWarning("请求主题建筑升级 typeId=" + typeId);
            }

            if (action == 1)
            {
                Debug.LogWarning("请求主题建筑解锁 typeId=" + typeId);
            }
        }
                
        private void RespBuildUpgrade(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CBusinessBuildingUpgrade>(msg);
            // A result of 1 is the failure code, and the handler returns before touching the
            // cache. Any other result is treated as success.
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("升级失败");
                return;
            }
            // Replace by buildingId: the old entry is removed, if there is one, and the reply's
            // entry is appended, so the list keeps at most one entry per id as long as it had at
            // most one before.
            BusinessBuildingData oldServer = serverBuildDatas.Find(x => x.buildingId.Equals(resp.building.buildingId));
            if (oldServer != null)
            {
                serverBuildDatas.Remove(oldServer);
            }
            serverBuildDatas.Add(resp.building);
            BusinessBuildingData newServer = resp.building;
            // The level passed to onBuildLevelUp is read from the config row of the lvId carried
            // in the reply's building.
            int oldLv = ConfigManager.Instance.Get<BuildingUpgradeConfig>(newServer.lvId).Level;
            if (resp.newServiceList.Count > 0)
            {
                Debug.LogWarning("有服务解锁!Count=" + resp.newServiceList.Count);
                // Newly unlocked services are appended as they arrive, and each one also advances
                // the develop task counting unlocks by service id.
                serverServiceInfos.AddRange(resp.newServiceList);
                for (int i = 0; i < resp.newServiceList.Count; i++)
                {
                    TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.UnLockIdService, resp.newServiceList[i].serviceId);
                }
            }
            // The action echoed back in the reply, not the one that was sent, decides whether the
            // level-up or the unlock signals fire.
            if (resp.action == 0)
            {
                BattleServerSignal.onBuildLevelUp.Dispatch(newServer.buildingId, oldLv, resp.newServiceList);
                Debug.LogWarning("主题建筑升级成功 typeId=" + newServer.buildingId);
            }
            if (resp.action == 1)
            {
                TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.countOfIdBuilding, newServer.buildingId);
                BattleServerSignal.onBuildUnLock.Dispatch(newServer.buildingId);
                Debug.LogWarning("主题建筑解锁成功 typeId=" + newServer.buildingId);
            }
            // Population totals are recomputed after the lists change, because CountMaxTenantsNum
            // reads the apartment list.
            SignalManager.Instance.UpdateMainCityViewTenantCount.Dispatch(CountCurTenantsNum(), CountMaxTenantsNum());
        }

        /// <summary>
        /// 向服务器获取所有公寓信息
        /// </summary>
        public void ReqApartmentDatas()
        {
            C2SApartmentList req = new C2SApartmentList();
            NetManager.Instance.Send(Game.BUILDING_APARTMENT_LIST, 0, req);
            Debug.LogWarning("Server 请求所有公寓数据!");
        }

        private void RespApartmentDatas(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CApartmentList>(msg);
            serverApartmentDatas.Clear();
            serverApartmentDatas.AddRange(resp.apartmentList);
            Debug.LogWarning("Server 返回所有公寓数据! count=" + serverApartmentDatas.Count);
            BattleServerSignal.onCreatApartments.Dispatch(serverApartmentDatas);
        }

        /// <summary>
        /// 向服务器请求公寓升级操作
        /// </summary>
        /// <param name="action">0：升级 1：解锁</param>
        public void ReqApartmentUpgrade(int typeId, int action)
        {
            C2SApartmentUpgrade req = new C2SApartmentUpgrade();
            req.buildingId = typeId;
            req.action = action;
            NetManager.Instance.Send(Game.BUILDING_APARTMENT_UPGRADE, 0, req);
           
            Debug.LogWarning("请求公寓升级 typeId=" + typeId);
        }
               
        /// <summary>
        /// Same flow as RespBuildUpgrade but on serverApartmentDatas. Since an apartment's level
        /// config sets its bed count, the closing tenant-count dispatch reflects the new capacity.
        /// </summary>
        private void RespApartmentUpgrade(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CApartmentUpgrade>(msg);
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("升级失败");
                return;
            }
            ApartmentData oldServer = serverApartmentDatas.Find(x => x.buildingId.Equals(resp.apartment.buildingId));
            if (oldServer != null)
            {
                serverApartmentDatas.Remove(oldServer);
            }
            serverApartmentDatas.Add(resp.apartment);
            ApartmentData newServer = resp.apartment;
            // The level for onBuildLevelUp comes from the lvId of the apartment in the reply.
            int oldLv = ConfigManager.Instance.Get<BuildingUpgradeConfig>(newServer.lvId).Level;
            if (resp.newServiceList.Count > 0)
            {
                Debug.LogWarning("有服务解锁!Count=" + resp.newServiceList.Count);
                serverServiceInfos.AddRange(resp.newServiceList);
                for (int i = 0; i < resp.newServiceList.Count; i++)
                {
                    TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.UnLockIdService, resp.newServiceList[i].serviceId);
                }
            }
            if (resp.action == 0)
            {
                BattleServerSignal.onBuildLevelUp.Dispatch(newServer.buildingId, oldLv, resp.newServiceList);
                Debug.LogWarning("公寓升级成功 typeId=" + newServer.buildingId);
            }
            if (resp.action == 1)
            {
                TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.countOfIdBuilding, newServer.buildingId);
                BattleServerSignal.onBuildUnLock.Dispatch(newServer.buildingId);
                Debug.LogWarning("公寓解锁成功 typeId=" + newServer.buildingId);
            }
            SignalManager.Instance.UpdateMainCityViewTenantCount.Dispatch(CountCurTenantsNum(), CountMaxTenantsNum());
        }

        public void SaveFurnitureDataToServer(int buildingId, List<ProtoVO.FurnitureData> furnitureDataList)
        {
            C2SApartmentLayout req = new C2SApartmentLayout();
            req.buildingId = buildingId;
            // The caller's furniture entries are copied into the request's layout list. The cached
            // apartment is only updated once the server confirms.
            req.layout.AddRange(furnitureDataList);
            NetManager.Instance.Send(Game.BUILDING_APARTMENT_LAYOUT, 0, req);
            foreach (var item in furnitureDataList)
            {
                Debug.LogWarning("保存公寓家具  " + item.typeId + " " + item.position + " " + furnitureDataList.Count);
            }
        }

        private void RespSaveFurnitureData(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CApartmentLayout>(msg);
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("保存失败！");
                return;
            }
            // The apartment must already be cached. If it is not, nothing is replaced and the save
            // callback signal is not sent.
            ApartmentData serServer = serverApartmentDatas.Find(x => x.buildingId.Equals(resp.apartment.buildingId));
            if (serServer == null)
            {
                Debug.LogError("列表中找不到该公寓 typeId=" + resp.apartment.buildingId);
                return;
            }
            serverApartmentDatas.Remove(serServer);
            serverApartmentDatas.Add(resp.apartment);
            // The id of the removed entry equals the reply's id because of the Find condition, so
            // listeners receive the saved apartment's id.
            BattleServerSignal.SaveFurnitureCallBackSignal.Dispatch(serServer.buildingId);
            Debug.LogWarning("公寓数据保存成功，typeId=" + serServer.buildingId);
        }

        /// <summary>
        /// 向服务器获取已激活服务列表
        /// </summary>
        public void ReqServiceInfoDatas()
        {
            C2SServiceInfoList req = new C2SServiceInfoList();
            NetManager.Instance.Send(Game.BUILDING_SERVICE_INFO_LIST, 0, req);
            Debug.LogWarning("Server 请求所有已经激活的服务列表!");
        }

        private void RespServiceInfoDatas(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CServiceInfoList>(msg);
            serverServiceInfos.Clear();
            serverServiceInfos.AddRange(resp.activeServiceList);

            //更新所有建筑的已解锁服务数据
            foreach (var item in buildDataDic.Values)
            {
                // Each building's unlocked list is rebuilt as the intersection of its serviceList
                // with the active services. For example, serviceList {1,2,3} with active services
                // {2,5} gives {2}. Only buildings already in buildDataDic are updated here.
                item.unlockServiceList.Clear();
                for (int i = 0; i < serverServiceInfos.Count; i++)
                {
                    var serService = serverServiceInfos[i];
                    if (item.serviceList.Contains(serService.serviceId))
                    {
                        item.unlockServiceList.Add(serService.serviceId);
                    }
                }
            }

            Debug.LogWarning("Server 返回所有已经激活的服务列表! Count=" + serverServiceInfos.Count);
        }

        /// <summary>
        /// 向服务器获取熟练度升级请求
        /// </summary>
        /// <param name="addProficiency">增加的熟练度数值</param>
        public void ReqServiceSkillExp(int serviceId, int addProficiency)
        {
            C2SServiceSkillExp req = new C2SServiceSkillExp();
            req.serviceId = serviceId;
            req.addProficiency = addProficiency;
            NetManager.Instance.Send(Game.BUILDING_SERVICE_SKILL_EXP, 0, req);
            Debug.LogWarning("Server 请求熟练度提升! serviceId=" + serviceId + "  addProficiency=" + addProficiency);
        }

        private void RespServiceSkillExp(ByteBuf msg)
        {
            // Failure is checked before any change. On success the cached service is replaced by
            // serviceId, so later GetServerServiceData calls return the new proficiency.
            var resp = ProtoUtil.Decode<S2CServiceSkillExp>(msg);
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("升级失败");
                return;
            }

            ServiceData oldServer = serverServiceInfos.Find(x => x.serviceId.Equals(resp.serviceData.serviceId));
            if (oldServer != null)
            {
                serverServiceInfos.Remove(oldServer);
            }
            serverServiceInfos.Add(resp.serviceData);
            // onServiceLevelUp fires only when the reply reports a level change, while
            // ProficiencyUpSignal always fires and carries the same flag.
            if (resp.upLv)
            {
                BattleServerSignal.onServiceLevelUp.Dispatch(resp.serviceData);
            }
            BattleServerSignal.ProficiencyUpSignal.Dispatch(resp.serviceData, resp.upLv);

            TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.proficientByIdService, resp.serviceData.serviceId);
            Debug.LogWarning("Server 返回熟练度提升 serviceId=" + resp.serviceData.serviceId + " addProficiency=" + resp.serviceData.proficiency);
        }

        /// <summary>
        /// 获取所有租客数据
        /// </summary>
        public void ReqTenantDatas()
        {
            C2STenantDemands req = new C2STenantDemands();
            NetManager.Instance.Send(Game.DEMAND_TENANTS_LIST, 0, req);
            Debug.LogWarning("Server 请求所有租客数据");
        }

        private void RespTenantDatas(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CTenantDemands>(msg);
            // Full replace, followed by ServiceTimeComplete so the isComplete flags match the new
            // data before onInitTenants fires. The false argument separates this initial load from
            // the true sent for recruits.
            tenantDatas.Clear();
            tenantDatas.AddRange(resp.tenantDemand);
            ServiceTimeComplete();
            Debug.LogWarning("Server 返回所有租客数据 count=" + tenantDatas.Count);
            BattleServerSignal.onInitTenants.Dispatch(resp.tenantDemand, false);
        }

        /// <summary>
        /// 请求招募租客
        /// </summary>
        public void ReqRecruitTenant()
        {
            // Local capacity check against the cached lists. When the count of regular tenants
            // reaches the bed total, no request is sent.
            if (CountCurTenantsNum() >= CountMaxTenantsNum())
            {
                Debug.LogWarning("人口已满！");
                return;
            }
            C2SRecruitTenants req = new C2SRecruitTenants();
            NetManager.Instance.Send(Game.DEMAND_RECRUIT_TENANT, 0, req);
            Debug.LogWarning("Server 请求招募租客");
        }

        private void RespRecruitTenant(ByteBuf msg)
        {
            S2CRecruitTenants resp = ProtoUtil.Decode<S2CRecruitTenants>(msg);
            // Recruited tenants are appended; the tenants already cached stay.
            tenantDatas.AddRange(resp.tenantDemand);
            Debug.LogWarning("Server 返回招募的租客数据 count=" + resp.tenantDemand.Count);
            //设置初始化
            for (int i = 0; i < tenantDatas.Count; i++)
            {
                // Runs after the append so that a newly created TenantData2D binds its serverData
                // to the new TenantDemand. Tenants that already have a wrapper are returned
                // unchanged.
                GetTenantData(tenantDatas[i].tenantId);
            }
            BattleServerSignal.onInitTenants.Dispatch(resp.tenantDemand, true);
            SignalManager.Instance.UpdateMainCityViewTenantCount.Dispatch(CountCurTenantsNum(), CountMaxTenantsNum());
            BattleServerSignal.RefreshRedPot.Dispatch();
        }

        /// <summary>
        /// 请求租客操作具体需求
        /// </summary>
        /// <param name="tenantId">租客实例ID</param>
        /// <param name="demandId">需求ID</param>
        /// <param name="state">需求具体状态</param>
        public void ReqTenantOperateDemand(int tenantId, int demandId, int state, int count = 1)
        {
            C2SOperateDemand req = new C2SOperateDemand();
            req.tenantId = tenantId;
            req.demandId = demandId;
            req.state = state;
            req.count = count;
            NetManager.Instance.Send(Game.DEMAND_OPERATE_DEMAND, 0, req);
            Debug.LogWarning("Server 请求租客需求操作 tenantId=" + tenantId + "demandId=" + demandId + "  state=" + state);
        }

        private void RespTenantOperateDemand(ByteBuf msg)
        {
            // A Failed value of -1 on the raw buffer stops the handler before decoding.
            if (msg.Failed == -1)
            {
                Debug.LogWarning("RespTenantOperateDemand Fail!");
                return;
            }
            S2COperateDemand resp = ProtoUtil.Decode<S2COperateDemand>(msg);

            // Looks up the tenant and then the demand by the ids in the reply, and overwrites
            // state, start time and count on the cached DemandDetail itself.
            DemandDetail detail = tenantDatas.Find(x => x.tenantId.Equals(resp.tenantId)).demands.Find(x => x.demandId.Equals(resp.demandId));
            detail.state = resp.state;
            detail.startTime = resp.startTime;
            detail.demandCount = resp.count;

            Debug.LogWarning("Server 返回租客操作租客需求操作 tenantId=" + resp.tenantId + " demandId=" + resp.demandId + " state=" + resp.state + " count=" + resp.count);
            BattleServerSignal.onTenantOperate.Dispatch(resp.tenantId, resp.demandId, resp.state, resp.startTime);
        }

        /// <summary>
        /// 请求租客需求全部完成
        /// </summary>
        /// <param name="tenantId">租客类型ID</param>
        /// <param name="adTypeId">广告配置ID，传ID代表使用广告，不传/传负数代表必须使用广告加速</param>
        public void ReqCompleteTenantDemand(int tenantId, int adTypeId = -1)
        {
            C2SCompleteTenantDemands req = new C2SCompleteTenantDemands();
            req.tenantId = tenantId;
            req.adTypeId = adTypeId;
            NetManager.Instance.Send(Game.DEMAND_COMPLETE_TENANT_DEMANDS, 0, req);
            Debug.LogWarning("server 请求租客需求全部完成 typeId=" + tenantId);
        }

        private void RespCompleteTenantDemand(ByteBuf msg)
        {
            if (msg.Failed == -1)
            {
                Debug.LogWarning("RespCompleteTenantDemand Fail!" + msg.Failed);
                return;
            }
            S2CCompleteTenantDemands resp = ProtoUtil.Decode<S2CCompleteTenantDemands>(msg);
            TenantDemand demand = tenantDatas.Find(x => x.tenantId.Equals(resp.tenantId));
            // The Tenant2D is found by the server tenant id, and RemoveTenantData must also run
            // with that id, before tenantId is overwritten with the local hash code below.
            Tenant2D tenant2D = BattleManager.Instance.GetTenant2D(demand.tenantId);

            //移除数据
            RemoveTenantData(demand.tenantId);

            //使用本地租客的ID替换服务器ID
            demand.tenantId = (tenant2D).GetHashCode();
            // From here the demand and the tenant's TenantData2D carry the Tenant2D hash code as
            // their id, so the completion listeners receive that local id instead of the server
            // id.
            tenant2D.tenantData.eId = demand.tenantId;

            // onCompleteTenant fires while the demand is still in tenantDatas and
            // onCompleteWithRemoveTenant after it is removed. The tenant count dispatched next
            // therefore no longer includes this tenant.
            BattleServerSignal.onCompleteTenant.Dispatch(demand);
            tenantDatas.Remove(demand);
            BattleServerSignal.onCompleteWithRemoveTenant.Dispatch(demand);
            SignalManager.Instance.UpdateMainCityViewTenantCount.Dispatch(CountCurTenantsNum(), CountMaxTenantsNum());
            //获取已完成需求的租客
            TaskSignal.UpdateDevelopTaskSignal.Dispatch(DevelopTaskType.servedTenant, 0);
            Debug.LogWarning("server 租客需求全部完成 typeId=" + resp.tenantId + " 奖励内容 Count=" + resp.rewardItems.Count);
        }

        public void ReqDevelopList()
        {
            var req = new C2SDevelopList();
            NetManager.Instance.Send(Game.DEVELOP_LIST, 0, req);
            Debug.LogWarning("ReqDevelopList");
        }

        private void RespDevelopList(ByteBuf msg)
        {
            // Nodes and unlocked stages are both replaced in full from the reply, then
            // RespDevelopList is signalled so development views can refresh.
            developDatas.Clear();
            var resp = ProtoUtil.Decode<S2CDevelopList>(msg);
            developDatas.Clear();
            developDatas.AddRange(resp.developDataList);
            developStages.Clear();
            developStages.AddRange(resp.developStageList);

            Debug.LogWarning("RespDevelopList Count=" + developDatas.Count);

            SignalManager.Instance.RespDevelopList.Dispatch();
        }

        public void ReqActiveDevelop(int id)
        {
            var req = new C2SActiveDevelop();
            req.id = id;
            NetManager.Instance.Send(Game.DEVELOP_ACTIVE, 0, req);
            Debug.LogWarning("激活节点 ReqActiveDevelop  id=" + id);
        }

        private void RespActiveDevelop(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CActiveDevelop>(msg);
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("节点激活失败");
                return;
            }
            // The activated id must exist in the cached node list. If it does not, the list is not
            // refreshed and no reward view or guide runs.
            var developData = developDatas.Find(x => x.id.Equals(resp.id));
            if (developData == null)
            {
                Debug.LogError("找不到发展的网络节点 id=" + resp.id);
                return;
            }

            developDatas.Clear();
            developDatas.AddRange(resp.developDataList);
            // The node is looked up again in the replaced list, so the deferred guide checks and
            // the final log read the node's state from the reply.
            developData = developDatas.Find(x => x.id.Equals(resp.id));
            TaskSignal.ApplyTaskSignal.Dispatch();
            SignalManager.Instance.RespDevelopList.Dispatch();
            // The guide checks are placed in the callback handed to ShowRewardView rather than run
            // right away.
            UIFrame.ContextBase<PopWindowContext>.Instance.ShowRewardView(resp.showItems, () =>
            {
                // Per is parsed as "mode_id". For example "1_12" means mode 1, which is tied to
                // node activation, with develop id 12. The guide starts when the activated node
                // has that id and state 4. The three guides are checked independently.
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(30001).Per.Split('_')[0]) == 1)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(30001).Per.Split('_')[1]);
                    if (developData.id == devid && developData.state == 4)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        ChestGuide.Instance.Guide(30001);
                    }
                }
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(40001).Per.Split('_')[0]) == 1)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(40001).Per.Split('_')[1]);
                    if (developData.id == devid && developData.state == 4)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        ExhibitionGuide.Instance.Start();
                        GuideSignal.guideStepSignal.Dispatch(40001);
                    }
                }
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(50001).Per.Split('_')[0]) == 1)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(50001).Per.Split('_')[1]);
                    if (developData.id == devid && developData.state == 4)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        TradeGuide.Instance.Guide(50001);
                    }
                }
            });


            Debug.LogWarning("返回激活节点 RespActiveDevelop Count=" + developDatas.Count + ", Id=" + developData.id + "  state=" + developData.state);
        }

        public void ReqActiveDevelopStage(int id)
        {
            var req = new C2SActiveStage();
            req.id = id;
            NetManager.Instance.Send(Game.DEVELOP_STAGE_ACTIVE, 0, req);
            Debug.LogWarning("激活阶段 ReqActiveDevelopStage Id=" + id);
        }

        private void RespActiveDevelopStage(ByteBuf msg)
        {
            var resp = ProtoUtil.Decode<S2CActiveStage>(msg);
            if (resp.resultData.result == 1)
            {
                Debug.LogWarning("阶段激活失败");
                return;
            }
            developDatas.Clear();
            developDatas.AddRange(resp.developDataList);
            // A stage id is recorded only once, so a repeated activation reply leaves the list
            // unchanged.
            if (!developStages.Contains(resp.id))
            {
                developStages.Add(resp.id);
            }
            SignalManager.Instance.RespDevelopList.Dispatch();
            // Dispatched after developStages is updated, so GetLastActivedStage can take the new
            // stage into account.
            SignalManager.Instance.DevelopLastActivedStage.Dispatch(DevelopDataManager.Instance.GetLastActivedStage());
            UIFrame.ContextBase<PopWindowContext>.Instance.ShowRewardView(resp.showItems, () =>
            {
                //阶段2,在哪个阶段执行引导(第一步)
                Debug.LogWarning("引导触发判断!");
                // Mode 2 ties a guide to stage activation, and the Per id is compared with the
                // activated stage id instead of a node id.
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(30001).Per.Split('_')[0]) == 2)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(30001).Per.Split('_')[1]);
                    if (resp.id == devid)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        ChestGuide.Instance.Guide(30001);
                    }

                }
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(40001).Per.Split('_')[0]) == 2)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(40001).Per.Split('_')[1]);
                    if (resp.id == devid)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        ExhibitionGuide.Instance.Start();
                        GuideSignal.guideStepSignal.Dispatch(40001);
                    }
                }
                if (int.Parse(ConfigManager.Instance.Get<GuideConfig>(50001).Per.Split('_')[0]) == 2)
                {
                    int devid = int.Parse(ConfigManager.Instance.Get<GuideConfig>(50001).Per.Split('_')[1]);
                    if (resp.id == devid)
                    {
                        DevelopDataManager.Instance.CloseView();
                        SignalManager.Instance.RestoreMainCityBtn.Dispatch();
                        TradeGuide.Instance.Guide(50001);
                    }
                }
            });

            Debug.LogWarning("返回阶段激活 ReqActiveDevelopStage Id=" + resp.id);
        }

        public DevelopData GetDevelopData(int id)
        {
            return developDatas.Find(x => x.id.Equals(id));
        }

        /// <summary>
        /// Only a cached node in state 4 counts as active; an unknown id returns false.
        /// </summary>
        public bool DevelopIsActive(int id)
        {
            DevelopData developData = GetDevelopData(id);
            if (developData != null)
            {
                if (developData.state == 4)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the cached list instance itself, which RespDevelopList and the activation
        /// handlers clear and refill.
        /// </summary>
        public List<DevelopData> GetDevelopDataList()
        {
            return developDatas;
        }

        public bool DevelopStageIsActive(int id)
        {
            return developStages.Contains(id);
        }

        /// <summary>
        /// Returns the live cached list; later list replies clear and refill this same instance.
        /// </summary>
        public List<BusinessBuildingData> GetServerBuildDatas()
        {
            return serverBuildDatas;
        }

        /// <summary>
        /// Linear scan that returns the first entry with a matching buildingId, or null when none
        /// matches.
        /// </summary>
        public BusinessBuildingData GetServerBuildData(int buildTypeId)
        {
            for (int i = 0; i < serverBuildDatas.Count; i++)
            {
                if (serverBuildDatas[i].buildingId.Equals(buildTypeId))
                {
                    return serverBuildDatas[i];
                }
            }
            return null;
        }

        public List<ApartmentData> GetServerApartmentDatas()
        {
            return serverApartmentDatas;
        }

        /// <summary>
        /// Linear scan by buildingId over the cached apartments, returning null when there is no
        /// match.
        /// </summary>
        public ApartmentData GetServerApartmentData(int typeId)
        {
            for (int i = 0; i < serverApartmentDatas.Count; i++)
            {
                if (serverApartmentDatas[i].buildingId.Equals(typeId))
                {
                    return serverApartmentDatas[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live tenant list, so later recruit, completion and list replies change what
        /// callers see.
        /// </summary>
        public List<TenantDemand> GetServerTenantDatas()
        {
            return tenantDatas;
        }

        public TenantDemand GetServerTenantData(int tenantId)
        {
            return tenantDatas.Find(x => x.tenantId.Equals(tenantId));
        }

        /// <summary>
        /// The tenant must be in tenantDatas. The result is null when its demands hold no matching
        /// demandId.
        /// </summary>
        public DemandDetail GetServerDemandData(int tenantId, int demandId)
        {
            return tenantDatas.Find(x => x.tenantId.Equals(tenantId)).demands.Find(x => x.demandId.Equals(demandId));
        }

        /// <summary>
        /// Returns the first demand in list order whose state is 0, or null if none remains in that
        /// state.
        /// </summary>
        public DemandDetail GetNextStartDemand(int tenantId)
        {
            var demand = GetServerTenantData(tenantId);
            var d = demand.demands.Find(x => x.state.Equals(0));
            return d;
        }

        public ServiceData GetServerServiceData(int serviceId)
        {
            return serverServiceInfos.Find(x => x.serviceId.Equals(serviceId));
        }

        public bool HasTenantDatas()
        {
            return tenantDatas.Count > 0;
        }

        /// <summary>
        /// Get-or-create: an unknown type id gets a new BuildData2D that stays cached until Clear.
        /// </summary>
        public BuildData2D GetBuildData(int typeId)
        {
            if (!buildDataDic.ContainsKey(typeId))
            {
                BuildData2D buildData2D = new BuildData2D();
                buildData2D.typeId = typeId;
                buildDataDic.Add(buildData2D.typeId, buildData2D);
            }
            return buildDataDic[typeId];
        }

        /// <summary>
        /// Get-or-create. serverData is bound once, when the wrapper is created, and is null if the
        /// tenant is not yet in tenantDatas at that time.
        /// </summary>
        public TenantData2D GetTenantData(int eId)
        {
            if (!tenantDataDic.ContainsKey(eId))
            {
                TenantData2D tenantData = new TenantData2D();
                tenantData.eId = eId;
                tenantData.serverData = GetServerTenantData(eId);
                tenantDataDic.Add(eId, tenantData);
            }
            return tenantDataDic[eId];
        }

        /// <summary>
        /// Removing an id that has no wrapper does nothing.
        /// </summary>
        public void RemoveTenantData(int eId)
        {
            if (tenantDataDic.ContainsKey(eId))
            {
                tenantDataDic.Remove(eId);
            }
        }

        /// <summary>
        /// 计算具体配置最终金币收益
        /// </summary>
        public int CountNormlTenantReward(int serverCfgId)
        {
            ExpConfig levelCfg = ConfigManager.Instance.Get<ExpConfig>(GameData.Instance.playerInfo.level);
            RentRequireConfig cfg = ConfigManager.Instance.Get<RentRequireConfig>(serverCfgId);
            // Only the first comma-separated entry of RequireReward is used, split on '_' into
            // type, value and add. For example "5_10_20,..." gives type 5, value 10 and add 20.
            int type = int.Parse(cfg.RequireReward.Split(',')[0].Split('_')[0]);
            int value = int.Parse(cfg.RequireReward.Split(',')[0].Split('_')[1]);
            int add = int.Parse(cfg.RequireReward.Split(',')[0].Split('_')[2]);
            Vector2 uncoverData = TechnologyContext.Instance.GetBuffValue(BuffTarget.SERVICE, BuffEffectType.COIN_ADDITION, serverCfgId);//左侧作为固定数值，右侧作为百分比加成

            // Type 98000 scales value by the player level's RewardPer and then adds add. For
            // example value 10, RewardPer 5 and add 20 give 70 before buffs. Any other type uses
            // value alone and ignores add.
            if (type == 98000)
            {
                int ss = value * levelCfg.RewardPer + add;
                return TechnologyContext.Instance.CountBuffValue(ss, uncoverData);
            }
            else
            {
                int ss = value;
                return TechnologyContext.Instance.CountBuffValue(ss, uncoverData);
            }
        }

        /// <summary>
        /// 特殊需求奖励
        /// </summary>
        public int CountSpecialTenantReward(int serverCfgId)
        {
            ExpConfig levelCfg = ConfigManager.Instance.Get<ExpConfig>(GameData.Instance.playerInfo.level);
            RentRequireConfig cfg = ConfigManager.Instance.Get<RentRequireConfig>(serverCfgId);
            int type = int.Parse(cfg.SpecialReward.Split(',')[0].Split('_')[0]);
            int value = int.Parse(cfg.SpecialReward.Split(',')[0].Split('_')[1]);
            int add = int.Parse(cfg.SpecialReward.Split(',')[0].Split('_')[2]);
            // The buff vector is looked up with the same config id, and its x and y are applied
            // directly in the formulas below.
            Vector2 uncoverData = TechnologyContext.Instance.GetBuffValue(BuffTarget.SERVICE, BuffEffectType.COIN_ADDITION, serverCfgId);//左侧作为固定数值，右侧作为百分比加成

            if (type == 98000)
            {
                // For example value 10, RewardPer 5, add 20 and a buff of (3, 0.5) give floor(70 ×
                // 1.5) + floor(3) = 108. The else branch with value 10 gives floor(15) + 3 = 18.
                return Mathf.FloorToInt((value * levelCfg.RewardPer + add) * (1 + uncoverData.y)) + Mathf.FloorToInt(uncoverData.x);
            }
            else
            {
                return Mathf.FloorToInt((float)value * (1 + uncoverData.y)) + Mathf.FloorToInt(uncoverData.x);
            }
        }

        /// <summary>
        /// 计算租客是否服务完成
        /// </summary>
        public bool CountTenantComplete(int tenantId)
        {
            var demands = GetServerTenantData(tenantId);
            if (demands == null)
            {
                // A tenant with no cached record counts as complete.
                return true;
            }
            // Only states 0 and 1 count as unfinished, so a tenant whose demands are all in other
            // states, or who has no demands, counts as complete.
            var detail = demands.demands.Find(x => x.state.Equals(0) ||//未开始
                                                          x.state.Equals(1));//进行中
            if (detail != null)
            {
                //租客需求未完成
                return false;
            }

            return true;
        }

        /// <summary>
        /// 统计当前入驻的租客（不统计贵宾和员工）
        /// </summary>
        public int CountCurTenantsNum()
        {
            int num = 0;
            for (int i = 0; i < tenantDatas.Count; i++)
            {
                // Every cached tenant needs a RentTenantConfig row for its tenantConfId; the
                // RentType of that row decides whether the tenant is counted.
                var rentConfig = ConfigManager.Instance.Get<RentTenantConfig>(tenantDatas[i].tenantConfId);
                if(rentConfig.RentType != 3 && rentConfig.RentType != 4)
                {
                    num++;
                }
            }
            return num;
        }

        public int CountMaxTenantsNum()
        {
            int num = 0;
            // Capacity is the sum of UnlockBed over every cached apartment's level config. For
            // example two apartments with 2 and 3 beds give 5.
            for (int i = 0; i < serverApartmentDatas.Count; i++)
            {
                var apData = serverApartmentDatas[i];
                var cfgDatas = ConfigManager.Instance.Get<BuildingUpgradeConfig>(apData.lvId);
                num += cfgDatas.UnlockBed;
            }
            return num;
        }

        public void ServiceTimeComplete()
        {
            foreach (var item in tenantDatas)
            {
                foreach (var dItm in item.demands)
                {
                    if (dItm.state == 1)
                    {
                        // Total time is demandCount times the demand's FinishTime. For example a
                        // count of 2 with FinishTime 30 gives 60 seconds.
                        float totalTime = dItm.demandCount * ConfigManager.Instance.Get<RentRequireConfig>(dItm.demandConfId).FinishTime;
                        // The current time in seconds is local now minus 1970-01-01 converted to
                        // local time; subtracting startTime gives the elapsed seconds.
                        float armTime = (long)(DateTime.Now - new DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds - dItm.startTime;
                        // Only demands in state 1 are recomputed. isComplete is true only when the
                        // elapsed time exceeds the total and demandCount is 0.
                        dItm.isComplete = armTime > totalTime && dItm.demandCount == 0;
                    }
                }
            }
        }

        //是否可以创建
        public bool IsBuildToCreat(BuildingBaseConfig buildCfg)
        {
            // BuildCost is parsed as "currencyId_amount". For example "3_500" checks for 500 of
            // currency 3.
            int buildCost_coinId = int.Parse(buildCfg.BuildCost.Split('_')[0]);
            int buildCost_coin = int.Parse(buildCfg.BuildCost.Split('_')[1]);

            // state starts true and is combined with &=, so on each passing path both the money
            // check and the level check must hold.
            bool state = true;
            // Type 3 buildings need the decorationHall module unlocked and the exhibition
            // HomeState to be 3; either failing returns false at once.
            if (buildCfg.Type == 3)
            {
                if (!ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.decorationHall, false))
                    return false;
                if(Tiny.UIFrame.ContextBase<ExhibitionContext>.Instance.GetModel<ExhibitionModel>().HomeState() == 3)
                {
                    state &= GameData.Instance.CheckMoney(buildCost_coinId, buildCost_coin);
                    state &= GameData.Instance.playerInfo.level >= buildCfg.UnlockLevel;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A non-zero SkipID makes creation depend on the develop module being unlocked and
                // on GameManager reporting that develop id as unlocked. A SkipID of 0 skips both
                // checks.
                if(buildCfg.SkipID != 0)
                {
                    if(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.develop, true))
                    {
                        if(Tiny.Utility.MonoSingleton<GameManager>.Instance.IsUnLockDevelopInfo(buildCfg.SkipID))
                        {
                            state &= GameData.Instance.CheckMoney(buildCost_coinId, buildCost_coin);
                            state &= GameData.Instance.playerInfo.level >= buildCfg.UnlockLevel;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    state &= GameData.Instance.CheckMoney(buildCost_coinId, buildCost_coin);
                    state &= GameData.Instance.playerInfo.level >= buildCfg.UnlockLevel;
                }
            }

            return state;
        }
        #endregion
    }
}
