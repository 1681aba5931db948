/*
 * Client-side request and response handlers for one game server, for ranking, daily dungeon
 * entries, weekly and monthly passes, timed finger items and member data. Each sender builds a
 * JSONObject with "CMDG" and "CMD" keys, hands it to NetworkBase.create with the matching receive
 * method, and each receiver acts mainly when "result" is 1. GetMemberDataRecv is the hub: it
 * stores server time, parses member fields, arms the midnight check (WeekMonth24HourGetMemberData)
 * and then evaluates passes and finger periods from the same server time. Ranking runs as a chain
 * of RankEnd, then RankStart, then RankList, and a variant repeats every 600 seconds through
 * Invoke by method name. State is shared through the wrapper properties below and through
 * Instance, GameManager.gm and GameDatabase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Boomlagoon.JSON;



using System.Reflection;



public partial class NetworkManager : MonoBehaviour

{
	/// <summary>
	/// Weekly pass state written by WeekMonthKicketResult: the active flag, the whole days left
	/// and, on the final day only, the seconds to midnight; both numbers are -1 when no pass is
	/// active.
	/// </summary>
	public bool m_week_Speed20Item{
		get { return this.week_Speed20Item;}
		set { this.week_Speed20Item = value;}
	}
	public int m_weekSpeed20_LastDay{
		get { return this.weekSpeed20_LastDay;}
		set { this.weekSpeed20_LastDay = value;}
	}
	public long m_weekSpeed20_LastDayTime{
		get { return this.weekSpeed20_LastDayTime;}
		set { this.weekSpeed20_LastDayTime = value;}
	}

	/// <summary>
	/// Monthly pass state with the same rules as the weekly trio above, also written by
	/// WeekMonthKicketResult.
	/// </summary>
	public bool m_mounth_VideoItem{
		get { return this.mounth_VideoItem;}
		set { this.mounth_VideoItem = value;}
	}
	public int m_mounthVideo_LastDay{
		get { return this.mounthVideo_LastDay;}
		set { this.mounthVideo_LastDay = value;}
	}
	public long m_mounthVideo_LastDayTime{
		get { return this.mounthVideo_LastDayTime;}
		set { this.mounthVideo_LastDayTime = value;}
	}
	/// <summary>
	/// Finger period state written by FingerPeriod: each flag is true exactly when its remaining
	/// seconds are zero or more.
	/// </summary>
	public bool m_period_magicfinger{
		get { return this.period_magicfinger;}
		set { this.period_magicfinger = value;}
	}
	public long m_period_magicTotalSecond{
		get { return this.period_magicTotalSecond;}
		set { this.period_magicTotalSecond = value;}
	}
	public bool m_period_mindfinger{
		get { return this.period_mindfinger;}
		set { this.period_mindfinger = value;}
	}
	public long m_period_mindTotalSecond{
		get { return this.period_mindTotalSecond;}
		set { this.period_mindTotalSecond = value;}
	}

	/// <summary>
	/// GetMemberDataRecv sets this and mSvTime from the same server seconds value; FamilyPickRecv
	/// reads mSvTime.
	/// </summary>
	public long mSystem_time{
		get { return this.system_time;}
		set { this.system_time = value;}
	}

	public long mSvTime{
		get { return this.SvTime;}
		set { this.SvTime = value;}
	}

	public int DecoRouletteX{
		get {return mDecoRouletteX;}
		set {mDecoRouletteX = value;}
	}

	public int DayDgInCnt{
		get {return mDayDgInCnt;}
		set {mDayDgInCnt = value;}
	}

	public int mi_jry_box
	{
		get { return this.m_mi_jry_box;}
		set { this.m_mi_jry_box = value;}
	}
	public int jry_invenLv
	{
		get { return this.m_jry_invenLv;}
		set { this.m_jry_invenLv = value;}
	}
	public int mi_cho_sword
	{
		get { return this.m_mi_cho_sword;}
		set { this.m_mi_cho_sword = value;}
	}
	
	public int mi_mat_box_c
	{
		get { return this.m_mi_mat_box_c;}
		set { this.m_mi_mat_box_c = value;}
	}
	
	public int mi_mat_box_b
	{
		get { return this.m_mi_mat_box_b;}
		set { this.m_mi_mat_box_b = value;}
	}

	public int mi_mat_box_a
	{
		get { return this.m_mi_mat_box_a;}
		set { this.m_mi_mat_box_a = value;}
	}
	
	public int mi_mat_box_s
	{
		get { return this.m_mi_mat_box_s;}
		set { this.m_mi_mat_box_s = value;}
	}
	
	public int mi_mat_box_ss
	{
		get { return this.m_mi_mat_box_ss;}
		set { this.m_mi_mat_box_ss = value;}
	}

	public int mi_dia_box
	{
		get { return this.m_mi_dia_box;}
		set { this.m_mi_dia_box = value;}
	}

	/// <summary>
	/// Seconds from the last server time to the next midnight on the same shifted clock;
	/// WeekMonth24HourGetMemberData uses it as the delay before the next day check.
	/// </summary>
	public long Hour24Second
	{
		get { return this.m_24HourSecond;}
		set { this.m_24HourSecond = value;}
	}

	public int mi_f_raffle1
	{
		get { return this.m_mi_f_raffle1;}
		set { this.m_mi_f_raffle1 = value;}
	}

	public int mi_fmy_ticket_b
	{
		get { return this.m_mi_fmy_ticket_b;}
		set { this.m_mi_fmy_ticket_b = value;}
	}

	public int mi_fmy_ticket_p
	{
		get { return this.m_mi_fmy_ticket_p;}
		set { this.m_mi_fmy_ticket_p = value;}
	}

	public int mi_rejuvenation_check
	{
		get { return this.m_mi_rejuvenation_check;}
		set { this.m_mi_rejuvenation_check = value;}
	}

	public int mi_family_pick
	{
		get { return this.m_mi_family_pick;}
		set { this.m_mi_family_pick = value;}
	}



	#region -  -- City2 --

	/// <summary>
	/// On success, an empty c2UpdateType reloads member data, "delete" consumes extra dungeon
	/// entries, and any other value does nothing.
	/// </summary>
	void City2AbilityUpdateRecv(JSONObject obj)

	{

		RecvLog(MethodBase.GetCurrentMethod().Name, obj);

		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			if(c2UpdateType == string.Empty)
			{
				GetMemberData();
			}else if(c2UpdateType == "delete")
			{
				// inday keeps 1 when no list holds today's weekday; otherwise it becomes that
				// weekday value.
				int inday = 1;
				int arrayCnt = 6;
				bool isData = false;
				int nowday = NetworkManager.Instance.first_svNowDay;
				// Walks six comma-separated lists in dg_enter_day (index i-1), so that array needs
				// at least six entries; the first match breaks both loops. Example: nowday 3 and
				// list "1,3,5" gives inday 3.
				for(int i = 1; i <= arrayCnt; i++)
				{
					string[] x = NetworkManager.Instance.dg_enter_day[i-1].Split(',');
					for(int j = 0; j < x.Length; j++)
					{
						if(nowday == int.Parse(x[j]))
						{
							inday = int.Parse(x[j]);
							isData = true;
							break;
							
						}
					}
					
					if(isData)
						break;
				}
				
				int _inCount = (int)GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"].Number;

				// Calls City2DeleteDgInCountCounsum once for each entry beyond one: in_cnt 3 gives
				// two calls, while 0 or 1 reloads member data instead.
				if(_inCount > 1)
				{
					for(int i = 0; i < (_inCount-1); i++)
					{
						City2DeleteDgInCountCounsum(inday);
					}
				}else
				{
					Instance.GetMemberData();
				}

			}
		}
		else
		{
		}
		
	}
	
	/// <summary>
	/// Does nothing without internet; otherwise sends ProfileChange with the current slot level and
	/// dg_time as mi_heart_gap, and a success reloads member data.
	/// </summary>
	public void City3AbilityUpdate(int dg_time)
	{
		if (!InternetReachability())
		{
			return;
		}
		
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (City3AbilityUpdateRecv), this);
		
		
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "ProfileChange");
		_obj.Add ("mi_sword_item_slot", (double)jry_invenLv);
		_obj.Add ("mi_heart_gap", (double)dg_time);

		rs.SendData(_obj);
	}
	
	void City3AbilityUpdateRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			GetMemberData();
		}
		else
		{
		}
		
	}
	
	#endregion -  -- City2 --
	
	
	#region -  -- RankTotalDataSet --

	/// <summary>
	/// Maps the app bundle identifier to the region code sent as "CO": two identifiers give "KR",
	/// one gives "JP", and every other gives "EN".
	/// </summary>
	public string AppCountry()
	{
		if(Application.bundleIdentifier == "com.example.sword"	|| 
		   Application.bundleIdentifier == "com.example.khc"
		)
		{
			return "KR";
		}else if(Application.bundleIdentifier == "com.example.itokun")
		{
			return "JP";
		}else
			return "EN";
	}

	public void RankListSender()

	{

		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (RankListRecv), this);


		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "rank");
		
		_obj.Add ("CMD", "RankList");

		_obj.Add ("CO", AppCountry());





		rs.SendData(_obj);

	}

	/// <summary>
	/// Every entry is scanned, and m_idx and r_score arrive as strings for int.Parse; if several
	/// entries match, the last wins, and no match leaves MyRankMeter unchanged.
	/// </summary>
	void RankListRecv(JSONObject obj)
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);


		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{

			int _mIdx = NetworkManager.Instance.u_mIdx;
			
			for(int i = 0; i < obj["RankList"].Array.Length; i++)
			{
				int mem_mIdx = int.Parse(obj["RankList"].Array[i].Obj["m_idx"].Str);
				if(mem_mIdx == _mIdx)
				{
					RankTotalClass.MyRankMeter = int.Parse(obj["RankList"].Array[i].Obj["r_score"].Str);
				}
			}

			// The rank tab is opened and filled only in the Game scene; in other scenes only
			// MyRankMeter is updated.
			if(SceneManager.GetActiveScene().name == "Game")
			{ 
				GameManager.gm.RankTapOpen();
				RankTotalClass.GetRankListResult(obj["RankList"].Array);
			}else
			{
				
			}



		}else
		{
		}
		
	}
	

	/// <summary>
	/// Submits a score only when the current meter beats the stored rank score and is positive.
	/// Example: MyRankMeter 1200 and meter 1500 shows loading and sends RankEnd with "1500", while
	/// meter 1000 just refreshes the list.
	/// </summary>
	public void RankTop100EndSender()

	{
		int RankScore = RankTotalClass.MyRankMeter;
		int meter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();

		if (RankScore < meter && meter > 0) {
			GameManager.gm.LoadingOpen("null");

			NetworkBase rs = NetworkBase.create (new NetworkBase.TReceiveJson (RankTop100EndRecv), this);
			
			JSONObject _obj = new JSONObject ();
			
			_obj.Add ("CMDG", "rank");
			
			_obj.Add ("CMD", "RankEnd");
			
			_obj.Add ("CO", AppCountry());

			_obj.Add ("r_score", meter.ToString ());		

			rs.SendData (_obj);
		} else {
			RankListSender();
		}
	}

	void RankTop100EndRecv(JSONObject obj)
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		// Success moves on to RankStart. A -200 refreshes the list, shows notice 545 and closes
		// loading; other codes take no action here.
		if(_result == 1)
		{
			RankTop100StartSender();
		}else if(_result == -200)
		{
			RankListSender();
			GameManager.gm.NotiTextPopUp(545, null, ButtonTag.PopUpCloseNoAction, false);
			GameManager.gm.LoadingClose();
		}
		
	}

	public void RankTop100StartSender()
	
	{
		
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (RankTop100StartRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "rank");
		
		_obj.Add ("CMD", "RankStart");
		
		_obj.Add ("CO", AppCountry());
		
		rs.SendData(_obj);
		
	}
	
	void RankTop100StartRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			// Queues RankListSender by method name 0.5 seconds later, which finishes the End,
			// Start, List chain.
			Invoke("RankListSender",0.5f);
		}
		else
		{
			
		}
		
	}
	
	/// <summary>
	/// Sends the same RankStart as RankTop100StartSender; its receiver differs.
	/// </summary>
	public void RankTop100StartSender_Reb()
	
	{
		
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (RankTop100StartSender_RebRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "rank");
		
		_obj.Add ("CMD", "RankStart");
		
		_obj.Add ("CO", AppCountry());
		
		rs.SendData(_obj);
		
	}
	
	void RankTop100StartSender_RebRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		// Cancelling before Invoke keeps a single pending periodic score submission.
		if(_result == 1)
		{
			RecoveryDataSend();
			
			CancelInvoke("M10_RankScoreSender");
			Invoke("M10_RankScoreSender",600f);
		}
		else
		{
			
		}
		
	}
	
	//환생 랭킹 종료, 시작
	public void RankTop100_Rebirth1()
	{
		// Unlike RankTop100EndSender, there is no meter > 0 test and no loading screen, and a
		// failed check sends nothing.
		int RankScore = RankTotalClass.MyRankMeter;
		int meter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter ();
		
		if (RankScore < meter)
		{
			NetworkBase rs = NetworkBase.create (new NetworkBase.TReceiveJson (RankTop100_Rebirth1_Recv), this);
			
			JSONObject _obj = new JSONObject ();
			
			_obj.Add ("CMDG", "rank");
			
			_obj.Add ("CMD", "RankEnd");
			
			_obj.Add ("CO", AppCountry());
			
			_obj.Add ("r_score", meter.ToString ());		
			
			rs.SendData (_obj);
		}
	}
	
	void RankTop100_Rebirth1_Recv(JSONObject obj)
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			RankTop100_Rebirth2();
		}
		
	}
	
	public void RankTop100_Rebirth2()
	
	{
		
		// A null receiver means no response handling for this RankStart.
		NetworkBase rs = NetworkBase.create(null, this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "rank");
		
		_obj.Add ("CMD", "RankStart");
		
		_obj.Add ("CO", AppCountry());
		
		rs.SendData(_obj);
		
	}
	
	
	/// <summary>
	/// A periodic score push: an improved meter goes through RankEnd and then RankStart before the
	/// timer is re-armed; otherwise the timer is re-armed at once.
	/// </summary>
	public void M10_RankScoreSender()
	{
		int RankScore = RankTotalClass.MyRankMeter;
		int meter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter ();
		
		//랭킹 갱신
		if (RankScore < meter) {
			NetworkBase rs = NetworkBase.create (new NetworkBase.TReceiveJson (M10_RankTop100EndRecv), this);
			
			JSONObject _obj = new JSONObject ();
			
			_obj.Add ("CMDG", "rank");
			_obj.Add ("CMD", "RankEnd");	
			_obj.Add ("CO", AppCountry());
			int meters = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter ();
			_obj.Add ("r_score", meters.ToString());
			
			rs.SendData (_obj);
		} 
		//기록미달
		else {
			M10_RankStart (null);
		}
	}
	
	void M10_RankTop100EndRecv(JSONObject obj)
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if (_result == 1) {
			// M10_RankStart serves as the receiver and ignores the response; a RankEnd result
			// other than 1 re-arms nothing, so the 600 second cycle ends there.
			NetworkBase rs = NetworkBase.create (new NetworkBase.TReceiveJson (M10_RankStart), this);
			
			JSONObject _obj = new JSONObject ();
			_obj.Add ("CMDG", "rank");			
			_obj.Add ("CMD", "RankStart");			
			_obj.Add ("CO", AppCountry());			
			
			rs.SendData (_obj);
		} else {
			
		}		
	}
	
	//Invoke로 호출시키기 위해 JSONObject 파라메터를 디폴트로 받아줌
	void M10_RankStart(JSONObject obj = null)
	{
		//각 인스턴스당 하나만 작동하기 위함 (누적 방지)
		CancelInvoke ("M10_RankScoreSender");
		//10분마다 반복
		Invoke("M10_RankScoreSender",600f);
	}
	
	#endregion -  -- RankTotalDataSet --
	
	/// <summary>
	/// Whole days from the server time to midnight of the given date, with Unix seconds added to a
	/// base shifted nine hours; TimeSpan.Days truncates toward zero, so 3.5 days ahead gives 3 and
	/// 0.5 days past gives 0.
	/// </summary>
	public	int D_Day(int _y, int _m, int _d, long utime)
	{
		System.DateTime x = new System.DateTime(_y,_m,_d);
		System.DateTime y = System.DateTime.Parse("1970-01-01 09:00:00");		
		System.DateTime netDate = y.AddSeconds(double.Parse(utime.ToString()));
		int _EDayy = (x - netDate).Days;
		return _EDayy;
		
	}







	#region - 주간 구매권


	public long Day24HourTime()
	{
		return Hour24Second;
	}

	/// <summary>
	/// Schedules HourCheckGetMemberData after Hour24Second, with a floor of 10 seconds. Invoke
	/// counts scaled time, so multiplying by Time.timeScale keeps the real wait: 3600 at timeScale
	/// 2 becomes 7200. CancelInvoke keeps one pending check.
	/// </summary>
	public void WeekMonth24HourGetMemberData()
	{
		long _time = Day24HourTime();

		if(_time < 10)
		{
			_time = 10;
		}
		long _tt = (int)(((float)_time) * Time.timeScale);
		
		CancelInvoke ("HourCheckGetMemberData");
		
		Invoke("HourCheckGetMemberData", (float)_tt);
	}

	void HourCheckGetMemberData()
	{
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (HourCheckGetMemberDataRecv), this);


		JSONObject _obj = GetMemberInfo_JSONOBJECT ();

		rs.SendData(_obj);
	}

	/// <summary>
	/// The day-rollover check: it recomputes seconds to midnight and compares the weekday with
	/// first_svNowDay.
	/// </summary>
	void HourCheckGetMemberDataRecv(JSONObject obj)
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			string svTime = obj["system_time"].Number.ToString();
			System.DateTime y = System.DateTime.Parse("1970-01-01 09:00:00");		
			System.DateTime x = y.AddSeconds(double.Parse(svTime));


			int nowD = (int)x.DayOfWeek;


			// The next midnight is today's date plus one day. Example: a server time of 23:00
			// gives Hour24Second 3600.
			System.DateTime _nextDay = new System.DateTime(x.Year, x.Month, x.Day);
			_nextDay = _nextDay.AddDays(1);
			System.TimeSpan Day24HourTime = _nextDay - x;
			Hour24Second = (long)Day24HourTime.TotalSeconds;

			// On a new day it refreshes the daily quests, records the weekday and then asks the
			// server about active passes or reloads everything. Both paths end in
			// GetMemberDataRecv, which arms the timer again.
			if (first_svNowDay != nowD) {
				ToDayQuestClass.SetQuestData (null, "refresh");
				first_svNowDay = nowD;

				if (m_week_Speed20Item || m_mounth_VideoItem)	
				{
					WeekGet24HourSender ();		
				} else
				{
					GetMemberData();
				}
			} else {
				WeekMonth24HourGetMemberData();
			}
		}
		else
		{
			// A failed check re-arms using the previous Hour24Second.
			WeekMonth24HourGetMemberData();
		}
	}

	/// <summary>
	/// "0000-00-00" means the pass was never bought. End dates count as lasting until 23:59:59, so
	/// a pass whose end day is today stays active until midnight.
	/// </summary>
	void WeekMonthKicketResult(JSONObject obj, long utime)
	{
		System.DateTime y = System.DateTime.Parse("1970-01-01 09:00:00");
		System.DateTime netDate = y.AddSeconds(double.Parse(utime.ToString()));
		
		//7일 이용권 구매시
		if(obj["memberData"].Obj["mi_week_receive_to"].Str != "0000-00-00")
		{
			System.DateTime x = System.DateTime.Parse(obj["memberData"].Obj["mi_week_receive_to"].Str + " 23:59:59");
			System.DateTime GetWeek_next = System.DateTime.Parse(obj["memberData"].Obj["mi_week_receive_get"].Str + " 23:59:59");
			
			//구매 대상 종료날 <= 현재 날짜
			if(x < netDate)
			{
				m_week_Speed20Item = false;
				m_weekSpeed20_LastDay = -1;
				m_weekSpeed20_LastDayTime = -1;
			}
			//이용권 사용중
			else
			{
				m_week_Speed20Item = true;
				
				System.TimeSpan withDay = x - netDate;
				// Example: an end 2 days and 5 hours after now gives LastDay 2.
				m_weekSpeed20_LastDay = withDay.Days;

				// Only month and day are compared; on any earlier day the LastDayTime value is
				// left as it was.
				if(x.Month == netDate.Month && x.Day == netDate.Day)
				{
					m_weekSpeed20_LastDayTime = Day24HourTime();
				}
			}
		}
		else	//7일 이용권 구매내역 없음
		{
			m_week_Speed20Item = false;
			m_weekSpeed20_LastDay = -1;
			m_weekSpeed20_LastDayTime = -1;
		}



		//한달 이용권 구매시

		if(obj["memberData"].Obj["mi_week_receive_m_to"].Str != "0000-00-00")
		{
			System.DateTime z = System.DateTime.Parse(obj["memberData"].Obj["mi_week_receive_m_to"].Str + " 23:59:59");
			System.DateTime GetWeek_next = System.DateTime.Parse(obj["memberData"].Obj["mi_week_receive_m_get"].Str + " 23:59:59");
			
			//구매 대상 종료날 <= 현재 날짜
			if(z < netDate)
			{
				m_mounth_VideoItem = false;
				m_mounthVideo_LastDay = -1;
				m_mounthVideo_LastDayTime = -1;
			}
			else
			{
				m_mounth_VideoItem = true;
				
				System.TimeSpan withDay = z - netDate;
				m_mounthVideo_LastDay = withDay.Days;
				
				//구매 대상 종료날 == 현재 날짜
				if(z.Month == netDate.Month && z.Day == netDate.Day)
				{
					m_mounthVideo_LastDayTime = Day24HourTime();
				}
				
			}
		}
		else	//30일 이용권 구매내역 없음
		{
			m_mounth_VideoItem = false;
			m_mounthVideo_LastDay = -1;
			m_mounthVideo_LastDayTime = -1;
		}
		
		
		// Any active pass asks the server to confirm it, and WeekGetRecv refreshes the UI; with
		// none, the Game scene is refreshed directly.
		if (m_week_Speed20Item || m_mounth_VideoItem)
		{
			WeekGetSender();
		}
		else if(SceneManager.GetActiveScene().name == "Game")
		{
			GameManager.gm.WeekMonthSetting ();
		}
	}

	#endregion 주간 구매권





	/// <summary>
	/// Buys a timed finger of type fType for fHour hours; a success reloads member data, which
	/// reaches FingerPeriod, and closes loading.
	/// </summary>
	public void FingerPeriodBuySender(string fType, int fHour)
	{
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (FingerPeriodListRecv), this);



		JSONObject _obj = new JSONObject ();

		_obj.Add ("CMDG", "member");

		_obj.Add ("CMD", "FingerPay");

		_obj.Add ("type", fType);
		_obj.Add ("hour", fHour);


		rs.SendData(_obj);
	}

	void FingerPeriodListRecv(JSONObject obj)
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			GetMemberData();
			GameManager.gm.LoadingClose ();

		}else
		{

		}
		
	}


	/// <summary>
	/// 마법손가락 쿠폰 보유 여부 확인
	/// </summary>
	/// <param name="utime"></param>
	public void FingerPeriod(JSONObject obj, long utime)
	{
		System.DateTime y = System.DateTime.Parse("1970-01-01 09:00:00");
		System.DateTime netDate = y.AddSeconds(double.Parse(utime.ToString()));

		//기간 손가락 구매시: 종료 시각까지 남은 초
		m_period_magicTotalSecond = FingerPeriodSecond(obj["memberData"].Obj["mi_magic_finger_to"].Str, netDate);
		m_period_magicfinger = m_period_magicTotalSecond >= 0;
		m_period_mindTotalSecond = FingerPeriodSecond(obj["memberData"].Obj["mi_mind_finger_to"].Str, netDate);
		m_period_mindfinger = m_period_mindTotalSecond >= 0;

		// In Intro nothing else is applied: the Game scene's start turns the fingers on from the flags.
		if (SceneManager.GetActiveScene ().name == "Intro") {
			//마법손가락은 미사용, 점 보유여부는 Intro에서 확인해야하기 때문에 모든 변수는 초기화된채로 넘어감
			
		} else if (SceneManager.GetActiveScene ().name == "Game") {
			// Both use states are re-applied in the Game scene from the flags just computed.
			GameManager.gm.MagicFingerUseState ();
			GameManager.gm.MindFingerUseState ();
			
			//마법손가락/지혜로운 손가락 광고 보기 버튼 활성화
			if (GameManager.object_PopUpAds != null && GameManager.object_PopUpAds.activeSelf) {
				GameManager.gm.FingerDiaBuySuccess ();
				GameManager.gm.LoadingClose ();
			}			
		}	
	}
	


	// The seconds from the server time to a finger period's end ("yyyy-MM-dd HH:mm:ss"); -1 when
	// none was bought ("0000-00-00") or it has ended.
	long FingerPeriodSecond(string to, System.DateTime netDate)
	{
		if(to == "0000-00-00")
		{
			return -1;
		}
		// Example: an end 90 seconds after netDate gives 90, and an exact match gives 0, which
		// still counts as active.
		long left = (long)(System.DateTime.Parse(to) - netDate).TotalSeconds;
		return left < 0 ? -1 : left;
	}

	#region -  -- MyTotalDataSet --

	/// <summary>
	/// Returns the larger of the locally saved best meter (0 when absent) and the server's
	/// mi_meter.
	/// </summary>
	public int MyHighMeter ()
	{
		int _PP = PlayerPrefs.GetInt ("myHighMeter");
		int _Meter = mi_meter;

		if(_PP > _Meter)
		{
			return _PP;
		}else
			return _Meter;
	}
	
	
	public void GetMemberData()
	
	{
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (GetMemberDataRecv), this);
		


		JSONObject _obj = GetMemberInfo_JSONOBJECT ();

		rs.SendData(_obj);
	}

	/// <summary>
	/// Processes a full member snapshot, and every successful pass re-arms the midnight check and
	/// re-evaluates passes and fingers.
	/// </summary>
	void GetMemberDataRecv(JSONObject obj)

	{

		RecvLog(MethodBase.GetCurrentMethod().Name, obj);


		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			string svTime = obj["system_time"].Number.ToString();

			mSvTime = long.Parse(svTime);
			mSystem_time = long.Parse(svTime);

			mi_meter = int.Parse(obj["memberData"].Obj["mi_meter"].Str);
			
			int _pp = PlayerPrefs.GetInt("myHighMeter");

			// The higher of the server and local best is kept, and the local copy is updated
			// whenever the server value is not lower.
			if(mi_meter < _pp)
			{
				mi_meter = _pp;
			
			}else
				PlayerPrefs.SetInt("myHighMeter",mi_meter);


			StoryToonData.GetInstance().MyHighMeterStorySkip(mi_meter);

			System.DateTime y = System.DateTime.Parse("1970-01-01 09:00:00");		
			System.DateTime x = y.AddSeconds(double.Parse(svTime));


			// The reference weekday is taken only in Intro; later changes are detected by
			// HourCheckGetMemberDataRecv.
			if(SceneManager.GetActiveScene().name == "Intro")
			{
				first_svNowDay = (int)x.DayOfWeek;
			}

			_systemDateTime = x;
			
			System.DateTime _nextDay = new System.DateTime(x.Year, x.Month, x.Day);
			_nextDay = _nextDay.AddDays(1);
			System.TimeSpan Day24HourTime = _nextDay - x;
			Hour24Second = (long)Day24HourTime.TotalSeconds;
			WeekMonth24HourGetMemberData();


			if(jry_invenLv < 2)
				jry_invenLv = 2;

			DecoRouletteX = int.Parse(obj["memberData"].Obj["mi_roulette"].Str);

			mi_f_raffle1 = int.Parse(obj["memberData"].Obj["mi_f_raffle1"].Str);

			int _inCount = int.Parse(obj["memberData"].Obj["mi_heart_num"].Str);
			int _inMax = int.Parse(obj["memberData"].Obj["mi_heart_max"].Str);
			GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_cnt"] = 	_inCount;
			GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent["in_max_cnt"] = _inMax;	

			DayDgInCnt = _inCount;

			long LastTime = long.Parse(obj["memberData"].Obj["mi_heart_gap"].Str);
			long SV_Now = long.Parse(svTime);
			long BeforeTime = long.Parse(obj["memberData"].Obj["mi_heart_time"].Str);

			mi_cho_sword = int.Parse(obj["memberData"].Obj["mi_cho_sword"].Str);

			jry_invenLv = int.Parse(obj["memberData"].Obj["mi_sword_item_slot"].Str);
			
			mi_jry_box = int.Parse(obj["memberData"].Obj["mi_box_num"].Str);
			mi_dia_box = int.Parse(obj["memberData"].Obj["mi_dia_box"].Str);
			mi_mat_box_c = int.Parse(obj["memberData"].Obj["mi_mat_box_c"].Str);
			mi_mat_box_b = int.Parse(obj["memberData"].Obj["mi_mat_box_b"].Str);
			mi_mat_box_a = int.Parse(obj["memberData"].Obj["mi_mat_box_a"].Str);
			mi_mat_box_s = int.Parse(obj["memberData"].Obj["mi_mat_box_s"].Str);
			mi_mat_box_ss = int.Parse(obj["memberData"].Obj["mi_mat_box_ss"].Str);

			mi_fmy_ticket_b = int.Parse(obj["memberData"].Obj["mi_fmy_ticket_b"].Str);
			mi_fmy_ticket_p = int.Parse(obj["memberData"].Obj["mi_fmy_ticket_p"].Str);

			mi_rejuvenation_check = 1;

			//패밀리픽 10800

			mi_family_pick = int.Parse(obj["memberData"].Obj["mi_pick_family"].Str) + 10800;


			GameDatabase.GetInstance().gInfoValue.mySwordReinforce = int.Parse(obj["memberData"].Obj["mi_sword_limit"].Str);
			
			// While hearts are below max, the time to the next heart is the stored gap minus the
			// time elapsed. Example: gap 1800 and a last heart 1000 seconds ago gives 800; a full
			// count stores -100.
			if(_inCount < _inMax)
			{
				long gapTime = SV_Now - BeforeTime;
				dayDungeonInTime = LastTime - gapTime;


			}else
			{
				dayDungeonInTime = -100;
			}
			

			WeekMonthKicketResult (obj, long.Parse(svTime));
			FingerPeriod(obj, long.Parse(svTime));
			
			
			// Intro continues its loading sequence with the city list; Game refreshes the dungeon
			// tab, if it is open, and the notices.
			if(SceneManager.GetActiveScene().name == "Intro")
			{
				Singleton<GPGSMng>.GetInstance.IntroLoadDataText(GameDatabase.GetInstance().IntroTextLoad(8));
				UserDataSetDic(obj);
				CityListSender();
				
			}else if(SceneManager.GetActiveScene().name == "Game")
			{
				
				if(GameManager.tap_dg_list != null)
				{
					if(GameManager.tap_dg_list.activeSelf)
					{
						GameManager.day_DglevelInit.TapLabel();
					}
				}
				GameManager.gm.CityNotice();	
				GameManager.gm.DayDiaBoxQuestViewRefresh();
			}
			
			
		}
		else
		{
			
		}
	}
	
	public void GetFamilyPick()

	{
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (FamilyPickRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "FamilyPick");
		
		rs.SendData(_obj);
	}

	/// <summary>
	/// A success sets the next pick 10800 seconds after the last stored server time; otherwise the
	/// server's "pick_time" offset is used. Both are cast to int.
	/// </summary>
	void FamilyPickRecv(JSONObject obj)
	{
		int _result = (int)obj["result"].Number;
		if(_result == 1)
		{
			mi_family_pick = (int)(mSvTime + 10800);
		}else
		{
			mi_family_pick = (int)(mSvTime + (int)obj["pick_time"].Number);
		}
	}
	
	//로그인 방식 추가로 인한 주간이용권
	public void WeekReceiveSender()
	
	{
		
		// Registers the weekly pass; a success reloads member data.
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (WeekReceiveCheckRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "WeekReceiveReg");
		
		
		rs.SendData(_obj);
		
	}
	
	void WeekReceiveCheckRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			GetMemberData();
			
		}
		else
		{
			
		}
		
	}
	
	//로그인 방식 추가로 인한 월간이용권
	public void MountReceiveSender()
	
	{
		
		// Registers the monthly pass; a success reloads member data.
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (MountReceiveCheckRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "MonthReceiveReg");
		
		
		rs.SendData(_obj);
		
	}
	
	void MountReceiveCheckRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			GetMemberData();
			
		}
		else
		{
			
		}		
	}

	/// <summary>
	/// The "CO" key is added only for the "JP" region.
	/// </summary>
	public void WeekGetSender()
	
	{
		
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (WeekGetRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "WeekReceiveCheck");

		if(AppCountry() == "JP")
		{
			_obj.Add ("CO", "JP");
		}

		
		rs.SendData(_obj);
		
	}
	
	void WeekGetRecv(JSONObject obj)
	
	{
		
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			if(SceneManager.GetActiveScene().name == "Game")
			{
				GameManager.gm.WeekMonthSetting ();
			}
		}
		else
		{

		}
		
	}

	///주간이나 월간을 사용중일때 24시간이 지나가면 사용 
	
	public void WeekGet24HourSender()
	
	{
		
		// Sends the same request as WeekGetSender, but the reply always leads to a member-data
		// reload.
		NetworkBase rs = NetworkBase.create(new NetworkBase.TReceiveJson (WeekGet24HourRecv), this);
		
		JSONObject _obj = new JSONObject ();
		
		_obj.Add ("CMDG", "member");
		
		_obj.Add ("CMD", "WeekReceiveCheck");
		
		if(AppCountry() == "JP")
		{
			_obj.Add ("CO", "JP");
		}
		
		rs.SendData(_obj);
		
	}
	
	void WeekGet24HourRecv(JSONObject obj)
	
	{
		RecvLog(MethodBase.GetCurrentMethod().Name, obj);
		
		// The reload happens whatever the result, so the midnight timer is armed again in either
		// case.
		int _result = (int)obj["result"].Number;
		
		if(_result == 1)
		{
			GetMemberData();
		}
		else
		{
			GetMemberData();
		}
		
	}

	#endregion -  -- MyTotalDataSet --

}
