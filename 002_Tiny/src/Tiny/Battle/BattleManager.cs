/*
 * Builds and drives the 2D city scene: it creates one House2D per building config, creates tenants
 * on demand, turns taps on buildings into click signals and moves the scene camera. Server events
 * reach it through BattleServerSignal listeners added in Awake and removed in OnDestroy.
 * InitCamera must run before Update can work, because Update reads camera2D. Until the
 * StartInitBuilds coroutine finishes, isInit stays false and Update does nothing. Houses and
 * tenants live in houseList and tenantList and are looked up there by typeId or eId. Clear
 * destroys both lists and returns the manager to its uninitialised state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MonoEngine;
using ProtoVO;
using Tiny.Asset;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Timers;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Battle
{
	public class BattleManager : MonoEngine.MonoSingleton<BattleManager>
	{
		/// <summary>
		/// Added to the house's projected UI position each frame while the unlock tip effect is
		/// shown.
		/// </summary>
		public Vector2 unLockEffectOffset =new Vector2 (-70, -40);
		public ResourceLoader resourceLoader=new ResourceLoader();
		public List<Tenant2D> tenantList=new List<Tenant2D>();
		public List<House2D> houseList=new List<House2D>();
		/// <summary>
		/// Set only after every building exists, so Update ignores input and tip tracking while
		/// houses are still loading.
		/// </summary>
		private bool isInit=false;
		private GameObject unLockTipEffect;
		private House2D unLockTipHouse;
		private Vector3 dragDownPos;
		private Vector3 dragUpPos;
		public TouchMoveCamera2D camera2D;
		/// <summary>
		/// Time since the last successful house click; a new press is ignored until it passes one
		/// second.
		/// </summary>
		private float clickTime;
		private bool onDown;
		private Camera uiCamera{
			get{ 
				return UIManager.Instance.uiCamera;
			}
		}
		private CityAIConfig cifyAIcfg{
			get{ 
				return ConfigManager.Instance.Get<CityAIConfig> (1000);
			}
		}

		void Awake ()
		{
			// Each listener added here is removed in OnDestroy, so static signals never call into
			// a destroyed manager.
			BattleServerSignal.onInitTenants.AddListener (CreatTenants);
			BattleServerSignal.onTenantOperate.AddListener (OperateTenant);
			BattleServerSignal.onCompleteTenant.AddListener (TenantLeave);
			BattleServerSignal.onBuildUnLock.AddListener (HouseUnlock);
			CountDown.OverServiceSignal.AddListener (OperatTenantExtra);
		}

		void OnDestroy ()
		{
			BattleServerSignal.onInitTenants.RemoveListener (CreatTenants);
			BattleServerSignal.onTenantOperate.RemoveListener (OperateTenant);
			BattleServerSignal.onCompleteTenant.RemoveListener (TenantLeave);
			BattleServerSignal.onBuildUnLock.RemoveListener (HouseUnlock);
			CountDown.OverServiceSignal.RemoveListener (OperatTenantExtra);
		}

		void Update ()
		{
			if (!isInit) {
				return;
			}
			if (!camera2D.gameObject.activeSelf) {
				return;
			}
			// Keeps the tip effect over its house as the camera moves, by projecting the house
			// through the world camera into the bottom canvas.
			if (unLockTipEffect != null && unLockTipEffect.activeSelf) {
				Vector2 uiPos = UIUtil.WorldToUIPoint (UIManager.Instance.bottomCanvas, unLockTipHouse.transform, uiCamera, camera2D.eyeCamera);
				unLockTipEffect.GetComponent<RectTransform> ().anchoredPosition = uiPos + unLockEffectOffset;
			}
			clickTime += Time.deltaTime;
			if (Input.GetMouseButtonDown (0) && !UIManager.Instance.IsPointerOverUI ()) {
				// Throttles repeated taps: for one second after a house click, a new press never
				// sets onDown.
				if (clickTime < 1f) {
					return;
				}
				dragDownPos = Input.mousePosition;
				onDown = true;
			}
			if (Input.GetMouseButtonUp (0) && onDown) {
				onDown = false;
				dragUpPos = Input.mousePosition;
				// A release more than 10 pixels from the press counts as a camera drag, not a
				// click.
				if (Vector3.Distance (dragDownPos, dragUpPos) > 10f) {
					return;
				}
				// A zero direction makes the raycast test only the touched point; the collider
				// sits on a child, so its parent is checked for a House2D.
				RaycastHit2D hit = Physics2D.Raycast (camera2D.eyeCamera.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				if (hit.collider != null && hit.collider.transform.parent != null) {
					House2D house = hit.collider.transform.parent.GetComponent<House2D> ();
					if (house != null) {
						Debug.LogWarning ("点击建筑 " + house.buildData.typeId);
						BattlesSignal.onClickHouse.Dispatch (house.buildData.typeId);
						AudioManager.Instance.PlayEffect ("ui_click", 0f);
						clickTime = 0f;
						return;
					}
				}
			}
		}

		public void InitBuilds ()
		{
			StartCoroutine (StartInitBuilds ());
		}

		/// <summary>
		/// Creates one house per BuildingBaseConfig under the transform named by its PositionId,
		/// one per frame, adding one load-progress step each. Locked houses start hidden, then
		/// SetNextUnLockHouse shows the ones that can be unlocked next. A final progress step marks
		/// completion, so the total is config count plus one.
		/// </summary>
		IEnumerator StartInitBuilds ()
		{
			var houseRoot = AIManager.Instance.buildRoot;
			var buildCfgList = ConfigManager.Instance.GetDataList<BuildingBaseConfig> ();
			for (int i = 0; i < buildCfgList.Count; i++) {
				var info = buildCfgList [i];
				GameObject houseObj = resourceLoader.Instantiate("House2D",houseRoot.Find(info.PositionId), false);
				houseObj.transform.localPosition = Vector3.zero;
				House2D house = houseObj.AddComponent<House2D> ();
				house.Init (info.TypeId);
				if (!house.unLock) {
					house.gameObject.SetActive (false);
				}
				houseList.Add(house);
				yield return 1;
				ContextBase<GameLoadContext>.Instance.GetView<GameLoadView> ().AddProgress (1);
			}
			SetNextUnLockHouse ();
			isInit=true;
			ContextBase<GameLoadContext>.Instance.GetView<GameLoadView> ().AddProgress (1);
		}

		public void InitCamera ()
		{
			camera2D = GameObject.FindGameObjectWithTag ("2DCamera").GetComponent<TouchMoveCamera2D>();
			float cl = 0.07046463f;
			// Orthographic size grows with screen height/width beyond 16:9. For example 1080x1920
			// gives ratio 1.7778 and size 24.5; 1080x2340 gives 2.1667, so (0.3889 / 0.07046) ≈
			// 5.52 is added for about 30.02.
			float l = (24.34f + 0.16f)+((Screen.height*1f / Screen.width - 1.7777778f) / cl);
			camera2D.eyeCamera.orthographicSize = l;

		}

		public void InitView ()
		{
			ContextBase<MapContext>.Instance.OpenView<MapView> (true);
		}

			/// <param name="state">0:startListen 1:working 2:complete </param>
		private void OperateTenant(int tenantId,int demandId,int state,int startTime){
			Tenant2D tenant = GetTenant2D (tenantId);
			// Only states 0 and 2 complete the tenant's service; state 1 and any other value are
			// ignored here.
			if (state == 0 || state == 2) {
				tenant.CompleteService (demandId);
			}
		}

		/// <summary>
		/// 特殊需求
		/// </summary>
		private void OperatTenantExtra(int tenantId,int demandId){
			
			Tenant2D tenant = GetTenant2D (tenantId);
			var demand = BattleModel.Instance.GetServerDemandData (tenantId, demandId);
			var next=BattleModel.Instance.GetNextStartDemand (tenantId);
			if(next!=null){
Debug.LogWarning("触发特殊需求，tenantId="+tenantId+" extraDemand="+next.extraDemand+" isComplete="+demand.isComplete);
				if (next.extraDemand && demand.isComplete) {
					tenant.CompleteService (demandId);
				}
			}
		}


		private void TenantLeave(TenantDemand data){
			var tenant = GetTenant2D (data.tenantId);
			tenant.LeaveScene ();
		}

		/// <summary>
		/// With isCreated true, each tenant is switched to Tenant2D_Enter and the next one waits
		/// BornInterval seconds. Otherwise the loop only makes sure each tenant instance exists,
		/// one per frame. RentOvreSignal fires once, after the first tenant.
		/// </summary>
		IEnumerator StartCreatTenants (List<TenantDemand> tenantDataList,bool isCreated)
		{
			var curTime=Time.time;
			for(int i=0;i<tenantDataList.Count;i++){
				Tenant2D tenant =GetTenant2D(tenantDataList[i].tenantId);
				if (isCreated) {
					tenant.fsm.ChangeState<Tenant2D_Enter> ();
					yield return new WaitForSeconds(cifyAIcfg.BornInterval);
				}
				yield return 1;
				if (i == 0) {
					HelperSignal.RentOvreSignal.Dispatch (isCreated);
				}
			}
		}

		public void CreatTenants(List<TenantDemand> tenantDataList,bool isCreated){
			StartCoroutine (StartCreatTenants (tenantDataList,isCreated));
		}
		public void ClearTenant(Tenant2D tenant){
			tenantList.Remove (tenant);
			resourceLoader.DestroyInstance(tenant.gameObject);
		}
		/// <summary>
		/// Lazily creates the tenant when none with this eId exists. It reads server data for the
		/// config, instantiates its model under tenantRoot and adds it to the list before Init, so
		/// later lookups find it.
		/// </summary>
		public Tenant2D GetTenant2D (int eId)
		{
			var t=tenantList.Find(x=>x.tenantData.eId.Equals(eId));
			if (t == null) {
				TenantDemand tenantData = BattleModel.Instance.GetServerTenantData (eId);
				var tenantConf = ConfigManager.Instance.Get<RentTenantConfig> (tenantData.tenantConfId);
				var tenantObj = resourceLoader.Instantiate(tenantConf.RentModel, AIManager.Instance.tenantRoot, false);
				t = tenantObj.AddComponent<Tenant2D>();
				tenantList.Add (t);
				t.Init (eId);
			}
			return t;
		}
		/// <summary>
		/// Moves the camera to the house, applies the level, then refreshes which locked houses are
		/// shown. An unlock is handled as levelling up to 1.
		/// </summary>
		public void HouseLevelUp (int typeId,int level)
		{  
			CameraMoveToBuild(typeId);
			GetHouse2D (typeId).LevelUp (level);
			SetNextUnLockHouse ();
		}
		public void HouseUnlock(int typeId){
			HouseLevelUp (typeId,1);
		}
			//建筑解锁,升级
		public House2D GetHouse2D (int typeId)
		{
			var h = houseList.Find(x=>x.buildData.typeId.Equals(typeId));
			return h;
		}

		/// <summary>
		/// Building types 1 and 2 each reveal only their first locked house by ascending
		/// UnlockSequence. For example, with sequences 1, 2 and 3 and only 1 unlocked, only 2 is
		/// shown. Type 3 reveals every locked house whose UnlockLevel is at most the player level.
		/// Returns the houses made visible in this call.
		/// </summary>
		public List<House2D> SetNextUnLockHouse(){
			List<House2D> houseCanShow=new List<House2D>();
			List<BuildingBaseConfig> cList = ConfigManager.Instance.GetDataList<BuildingBaseConfig> ().FindAll (x => x.Type.Equals (1));
			cList.Sort ((x, y) => {
				return x.UnlockSequence.CompareTo (y.UnlockSequence);
			});
			for(int i=0;i<cList.Count;i++){
				
				var h = GetHouse2D (cList[i].TypeId);
				if (!h.unLock) {
					h.transform.gameObject.SetActive (true);
					houseCanShow.Add (h);
					break;
				}
			}
			List<BuildingBaseConfig> bList = ConfigManager.Instance.GetDataList<BuildingBaseConfig> ().FindAll (x => x.Type.Equals (2));
			bList.Sort ((x, y) => {
				return x.UnlockSequence.CompareTo (y.UnlockSequence);
			});
			for(int i=0;i<bList.Count;i++){
				
				var h = GetHouse2D (bList[i].TypeId);
				if (!h.unLock) {
					h.transform.gameObject.SetActive (true);
					houseCanShow.Add (h);
					break;
				}
			}
			List<BuildingBaseConfig> aList = ConfigManager.Instance.GetDataList<BuildingBaseConfig> ().FindAll (x => x.Type.Equals (3));
			for(int i=0;i<aList.Count;i++){
				
				var h = GetHouse2D (aList[i].TypeId);
				if (h == null) {
					Debug.LogError ("找不到建筑,typeId="+aList [i].TypeId + " BattleMananger is Init="+isInit);
					continue;
				}
				if (!h.unLock&&GameData.Instance.playerInfo.level>=aList[i].UnlockLevel) {
					h.transform.gameObject.SetActive (true);
					houseCanShow.Add (h);
				}
			}
			return houseCanShow;
		}
		public House2D CameraMoveToBuild (int buildId)
		{
			House2D house = GetHouse2D (buildId);
			camera2D.MoveToPos(house.transform.position);
			return house;
		}

		public Tenant2D CameraMoveToTenant(int eId){
			Tenant2D house = GetTenant2D (eId);
			camera2D.MoveToPos(house.transform.position);
			return house;
		}

		public void ShowTipToUnLockBuild(int buildId)
		{
			unLockTipHouse=CameraMoveToBuild (buildId);
			// The tip effect is created once and then reused; HideTipUnlock only deactivates it.
			if (unLockTipEffect == null) {
				unLockTipEffect=resourceLoader.Instantiate("Xiao_fx_4",UIManager.Instance.bottomCanvas,false);
			}
			unLockTipEffect.SetActive (true);
		}
		public void HideTipUnlock()
		{
			if (unLockTipEffect != null) {
				unLockTipEffect.SetActive (false);
			}
		}

		public bool IsBuildUnlock (int buildId)
		{
			
			return GetHouse2D (buildId).unLock;
		}

		public void GoldFly(Vector3 soucrePos,Vector3 targetPos,System.Action callBack=null){
			var go = resourceLoader.Instantiate("GoldFly",UIManager.Instance.uiCanvasPopupBox, false);
			var goldFly = go.GetComponent<GoldFly> ();
			goldFly.Fire ("GoldSource", soucrePos, targetPos, callBack);
			// The fly object is destroyed after 1.5 seconds whether or not the callback has run.
			vp_Timer.In (1.5f, delegate() {
				resourceLoader.DestroyInstance(go);
			});
		}
		public void ExpFly(Vector3 soucrePos,Vector3 targetPos,System.Action callBack=null){
			var go = resourceLoader.Instantiate("GoldFly",UIManager.Instance.uiCanvasPopupBox, false);
			var goldFly = go.GetComponent<GoldFly> ();
			goldFly.Fire ("ExpSource", soucrePos, targetPos, callBack);
			vp_Timer.In (1.5f, delegate() {
				resourceLoader.DestroyInstance(go);
			});
		}
		/// <summary>
		/// Stops coroutines and resets isInit, so Update idles until InitBuilds runs again.
		/// </summary>
		public void Clear(){
			for (int i = 0; i < tenantList.Count; i++) {
				resourceLoader.DestroyInstance(tenantList [i].gameObject);
			}
			for (int i = 0; i < houseList.Count; i++) {
				resourceLoader.DestroyInstance(houseList [i].gameObject);
			}
			tenantList.Clear ();
			houseList.Clear ();
			StopAllCoroutines ();
			isInit = false;
		}
	}
}
