using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;


using UnityEngine.SceneManagement;

// Unity가 가지고 있는 Www와 Thread.Sleep()를 적절하게 이용하여 통신테스트를 해본다.

public class NetworkBase : MonoBehaviour
{
    private const int MAX_FAILCOUNT = 3;

	// Test 용 URL
    public const string m_appVer  = "http://203.0.113.10/khcInit_japan/a_khcinit_170929_1.json.txt";
    public const string m_connUrl = "http://203.0.113.10/protocol.php";
    // The server's address: the GAME_SERVER_URL environment variable, else the fixed one.
    public static string ConnUrl { get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? m_connUrl; } }
    
    // 데이터 수신후 어떤 함수를 호출할 것인지에 대한 인자
    public delegate void TReceiveJson(Boomlagoon.JSON.JSONObject json);
    private TReceiveJson m_jsonFunc;
    
    // 에러 발생 카운트 (3회에러시 Fail 루틴 수행)
    private int m_failCnt;
    
    private MonoBehaviour m_game;
    
    // 비정상 종료
    private bool  FailOk = false;
    
    
    //!! Test
    public static string my_test_gId = "100000000000000000001";

    // 생성자
    private NetworkBase(TReceiveJson func, MonoBehaviour mono)
    {
        m_jsonFunc = func;
        m_game     = mono;
    }

    public static NetworkBase create(TReceiveJson func, MonoBehaviour mono)
    {
        return new NetworkBase(func, mono);
    }

    #region < 사용자 정의 함수 SendData(),  SendTo()  >
    
    // 데이터 송신 함수
    // -------------------------------------------------------------
    public void SendData(Boomlagoon.JSON.JSONObject jsonObj)
    {
        SendData(jsonObj.ToString());
    }


    // 데이터 송신 함수
    public void SendData(string jsonData)
    {
        if(FailOk)
            return;
        
        // Thread간 데이터 송수신 부분은 오류가 발생할 것을 고려하여 다음과 같이 코딩 해야 한다.
        m_game.StartCoroutine(SendTo(jsonData));
    }

    public Dictionary<K,V> HashtableToDictionary<K, V>(Hashtable table)
    {
        return table
          .Cast<DictionaryEntry>()
          .ToDictionary(kvp => (K)kvp.Key, kvp => (V)kvp.Value);
    }

    // -----------------------------------
    /// <summary>
    /// 요청한 데이터에 대한 송신 으로서
    /// 
    /// 실패시 m_failCnt ++ 하고 m_failCnt >= MAX_FAILCOUNT 경우  DoFail()를 호출한다.
    /// 통신 성공시 m_failCnt = 0 으로 처리한다.
    /// 수신시 DoRecieve() 호출
    /// </summary>
    private IEnumerator SendTo(string jsonData)
    {
        if(FailOk)
            yield break;
        
        WWWForm form = new WWWForm();
 
        form.AddField("data", jsonData);

        // Every cookie key and value must be a string, or the cast throws.
        Dictionary<string, string> hTable = HashtableToDictionary < string, string>( NetworkManager.Instance.SessionCookie );
        
        WWW www = new WWW(ConnUrl, form.data, hTable);
        
        if(FailOk)
            yield break;
        
        // -------------------------------------
        // 응답 대기 ...
        yield return www;
        // -------------------------------------
        
        if(FailOk)
            yield break;

        // When a Set-Cookie header arrives, the stored session cookie is cleared first. Only the
        // first ';'-separated segment that starts with "phpsessid" (any case) is kept, so a header
        // without one leaves no session cookie.
        if (www.responseHeaders.ContainsKey("SET-COOKIE") == true)
        {
            NetworkManager.Instance.ClearSessionCookie();

            char[] splitter = { ';' };
            string[] v = www.responseHeaders["SET-COOKIE"].Split(splitter);

            foreach (string s in v)
            {
                if (String.IsNullOrEmpty(s) == true)
                    continue;

                // The length check keeps Substring from throwing on segments shorter than nine
                // characters.
                if (s.Length >= 9 && s.Substring(0, 9).ToLower().Equals("phpsessid") == true)
                {
                    NetworkManager.Instance.SetSessionCookie(s);
                    break;
                }
            }
        }
        
        // Every FailOk check after a yield stops a request that was already running once DoFail
        // has set the flag.
        if(FailOk)
            yield break;
        
        // m_failCnt is shared by all requests and reset only in DoRecieve. With MAX_FAILCOUNT 3,
        // the first two errors retry the same payload and the third calls DoFail.
        if(www.error != null) {
            m_failCnt++;
            if(m_failCnt >= MAX_FAILCOUNT) {
                // 통신실패 처리
               DoFail(www,jsonData);
            }
            else 
            {
                Thread.Sleep(100);
                Debug.Log( String.Format("Fail retry {0}  -- {1}", jsonData, m_failCnt) );
                m_game.StartCoroutine(SendTo(jsonData));
            }
        }
        else if(www.isDone) {
            DoRecieve(jsonData, www.text);
        }       
    }
    #endregion
    
    #region < DoRecieve(), DoFail() >
    // 데이터 수신시 각 함수에 json 데이터를 전달하는 부분 
    private void DoRecieve(string sendString, string recieveData)
    {
        // The count resets before parsing, so a reply that cannot be parsed still counts as a
        // success.
        m_failCnt = 0; // Receive 성공했으니 Fail 카운트 초기화.
        lock(this)
        {
            Boomlagoon.JSON.JSONObject jsonData = Boomlagoon.JSON.JSONObject.Parse(recieveData);

            try
            {
                if(jsonData != null)
                {
                    if(m_jsonFunc != null) m_jsonFunc(jsonData);
                }
                else
                {
                    throw new Exception("cannot paser");
                }
            }
            catch(Exception)
            {
            }
        }
    }
    
    // 실패 처리
    // 요청-응답처리에 있어 3회 실패했을 경우 실패로 처리.
    private void DoFail(WWW www, string data)
    {
		Debug.Log("DoFail !!");
        if(SceneManager.GetActiveScene().name == "Game")
        {
			
            // In the Game scene InternetNo runs only once, and FailOk then drops every later send.
            // The Intro scene never sets FailOk, so sends continue and each third failure shows
            // the notice again.
            if(FailOk == false)
			{
                GameManager.gm.InternetNo();
				FailOk = true;
			}
        }
        else if(SceneManager.GetActiveScene().name == "Intro")
		{
			GameDatabase.GetInstance().IntroNotic(10, null, false, ButtonTag.AppQuit, ButtonTag.IntroNetworkError);
        }
    }
    #endregion
}
