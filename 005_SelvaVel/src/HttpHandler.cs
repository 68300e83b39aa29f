/*
 * Turns internal events into outgoing HTTP requests and turns the replies back into events or log
 * lines. OB posts send the same JSON to up to three configured URLs, each with its own client.
 * Game-system posts and gets use one authenticated client. Each reply is routed to a callback
 * looked up by request type in tables that InitHttpHandler fills, so it must run before any
 * request event is handled. Callbacks run as task continuations off the event thread. Failed
 * result uploads fall back to a plain result notice through SendGameResultToGameSys(0), and
 * schedule queries post a ScheduleEvent back.
 */
using DotNetty.Common.Concurrency;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Reflection;

public class HttpHandler : OBServiceObject {

    OBServiceManager m_OBMgr;
    /// <summary>
    /// Index 0, 1 and 2 pair with OBUrl_1, OBUrl_2 and OBUrl_3 in PostOBSys and in the preheat.
    /// </summary>
    HttpClient[] m_httpOBClient = new HttpClient[3];
    HttpClient m_httpGameSysClient;
    HttpClient m_httpTest;
    bool bPreheat = false;

    /// <summary>
    /// Static and set only by InitHttpHandler; the static JsonEncode reads m_jsonFormatter, so it
    /// throws a NullReferenceException if it is called first.
    /// </summary>
    public static JsonParser m_jsonParser;
    public static JsonFormatter m_jsonFormatter;
    /// <summary>
    /// Callback tables keyed by tagOBRequestType or tagGSRequestType values; the indexer throws
    /// KeyNotFoundException for a type with no entry.
    /// </summary>
    Dictionary<int, Action<Task<HttpResponseMessage>>> m_OBPostFunc = new Dictionary<int, Action<Task<HttpResponseMessage>>>();
    Dictionary<int, Action<Task<HttpResponseMessage>>> m_GSPostFunc = new Dictionary<int, Action<Task<HttpResponseMessage>>>();
    Dictionary<int, Action<Task<HttpResponseMessage>>> m_GSGetFunc = new Dictionary<int, Action<Task<HttpResponseMessage>>>();

    public HttpHandler() {
        m_OBMgr = OBServiceManager.Instance;

        // The clients are built here rather than in InitHttpHandler, so ManualPreheat can use them
        // even before the handler tables exist.
        InitHttpOB();
        InitHttpGameSys();
    }
    public void InitHttpHandler() {
        // Passing true makes the formatter write fields that hold default values, so a zero or
        // empty field still appears in the JSON.
        JsonFormatter.Settings setting = new JsonFormatter.Settings(true);
        m_jsonFormatter = new JsonFormatter(setting);
        m_jsonParser = JsonParser.Default;

        AddEvent(EventDef.OBEventPostReq, OnOBEvent);
        AddEvent(EventDef.GameSystermPostEventReq, OnGameSystemPostEvent);
        AddEvent(EventDef.GameSystermGetEventReq, OnGameSystemGetEvent);

        // Only Login, Result and Result_Data have post callbacks; any other type sent through
        // PostGameSys throws at the table lookup.
        m_GSPostFunc.Add(tagGSRequestType.Type_Query_Login, OnLoginResponse);
        m_GSPostFunc.Add(tagGSRequestType.Type_Query_Result, OnResultResponse);
        m_GSPostFunc.Add(tagGSRequestType.Type_Query_Result_Data, OnResultDataResponse);

        m_GSGetFunc.Add(tagGSRequestType.Type_Query_Schedule, OnGetScheduleResponse);
        m_GSGetFunc.Add(tagGSRequestType.Type_Query_Divisions, OnGetDivisionsResponse);

        m_OBPostFunc.Add(tagOBRequestType.DataSysnc, OnOBDataSysncResponse);
        m_OBPostFunc.Add(tagOBRequestType.Schedule, OnOBScheduleResponse);
        m_OBPostFunc.Add(tagOBRequestType.GameResult, OnGameResultResponse);
        m_OBPostFunc.Add(tagOBRequestType.OBRequestEvent, OnOBEventResponse);
        m_OBPostFunc.Add(tagOBRequestType.GameResultNotify, OnGameResultNotifyResponse);
    }

    //手动预热
    public void ManualPreheat() {
        // The clients are packed into an HttpEntity because StartNew hands the task a single state
        // object.
        HttpEntity entity = new HttpEntity();
        entity._obclient1 = m_httpOBClient[0];
        entity._obclient2 = m_httpOBClient[1];
        entity._obclient3 = m_httpOBClient[2];
        entity._gmClient = m_httpGameSysClient;

        Task t = Task.Factory.StartNew(OnTaskHeat, entity);
    }

    void OnTaskHeat(object _entity) {
        HttpEntity entity = _entity as HttpEntity;
        HttpClient obclient1 = entity._obclient1;
        HttpClient obclient2 = entity._obclient2;
        HttpClient obclient3 = entity._obclient3;
        HttpClient gmClient = entity._gmClient;
        // Each HEAD request blocks on .Result, so the four run one after another, and the first
        // failure skips the rest and lands in the catch.
        try {
            gmClient.SendAsync(new HttpRequestMessage() { Method = new HttpMethod("HEAD"), RequestUri = new Uri(GameSystemManagerConfig.GSUrl) })
                .Result.EnsureSuccessStatusCode();
			obclient1.SendAsync(new HttpRequestMessage() { Method = new HttpMethod("HEAD"), RequestUri = new Uri(GameSystemManagerConfig.OBUrl_1) })
                .Result.EnsureSuccessStatusCode();
            obclient2.SendAsync(new HttpRequestMessage() { Method = new HttpMethod("HEAD"), RequestUri = new Uri(GameSystemManagerConfig.OBUrl_2) })
                .Result.EnsureSuccessStatusCode();
            obclient3.SendAsync(new HttpRequestMessage() { Method = new HttpMethod("HEAD"), RequestUri = new Uri(GameSystemManagerConfig.OBUrl_3) })
                .Result.EnsureSuccessStatusCode();
			
        } catch (Exception e) {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "预热Task： {0}", e.Message);
        }
        // This runs after the try/catch, so the game service gets the end notice whether or not
        // the preheat succeeded.
        PreheatEndNotifyEvent ev = new PreheatEndNotifyEvent();
        ServiceManager.Instance.m_svcArr[(int)ServiceType.Service_Game].PostEvent(EventDef.PreheatEndNotifyEvent, ev);
    }

    /// <summary>
    /// The five OB response callbacks below are alike: a success reads the body into
    /// OnGMHttpResponseString, and a failed or non-2xx response is silently dropped.
    /// </summary>
    private void OnOBEventResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);
        } catch (Exception e) {
            //发送失败
        }
    }

    private void OnGameResultResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);
        } catch (Exception e) {
            //发送失败
        }

    }

    private void OnGameResultNotifyResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);            
        } catch (Exception e) {
            //发送失败
        }
    }

    private void OnOBScheduleResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);
        } catch (Exception e) {
            //发送失败
        
        }
    }

    private void OnOBDataSysncResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);
        } catch (Exception e) {
            //发送失败
        }

    }

    //收到事件
    void OnOBEvent(OBEvent ev) {
        // The cast throws InvalidCastException if eventData is not a protobuf message.
        IMessage eventpack = (IMessage)ev.eventData;
        PostOBSys(eventpack, ev.url, ev.requestType);
    }
    /// <summary>
    /// Only the OB event is removed; the two game-system events added in InitHttpHandler stay
    /// registered.
    /// </summary>
    public override void OnDestroy() {
        RemoveEvent(EventDef.OBEventPostReq, OnOBEvent);
    }

    void InitHttpOB() {
        for (int i = 0; i < 3; ++i) {
            m_httpOBClient[i] = new HttpClient();
            m_httpOBClient[i].Timeout = TimeSpan.FromSeconds(5);
            m_httpOBClient[i].DefaultRequestHeaders.Connection.Add("keep-alive");
            // Each OB client gets a 5 second request timeout, keep-alive headers and a JSON Accept
            // header.
            m_httpOBClient[i].DefaultRequestHeaders.Add("Keep-Alive", "timeout=6000");
            m_httpOBClient[i].DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
    }

    void InitHttpGameSys() {
        m_httpGameSysClient = new HttpClient();
        m_httpGameSysClient.Timeout = TimeSpan.FromSeconds(5);
        m_httpGameSysClient.DefaultRequestHeaders.Connection.Add("keep-alive");
        // The Basic credential is the base64 of "user:password" built from the config, e.g. user
        // "a" and password "b" give the base64 of "a:b".
        m_httpGameSysClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(ASCIIEncoding.ASCII.GetBytes(string.Format("{0}:{1}", GameSystemManagerConfig.GSUser, GameSystemManagerConfig.GSAuthorization))));
        m_httpGameSysClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        // A non-null GToken replaces the Basic header above, and the token itself is used as the
        // whole header value.
        if (GameSystemManagerConfig.GToken != null) {
            m_httpGameSysClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(GameSystemManagerConfig.GToken);
        }
    }
    /// <summary>
    /// An empty URL skips that target, so anywhere from zero to three posts go out. Each post gets
    /// its own StringContent rather than sharing one. The callback lookup runs after PostAsync has
    /// been issued, so an unknown requestType sends the first request and then throws into the
    /// catch before the others.
    /// </summary>
    void PostOBSys(IMessage obPackage, string _path, int requestType) {
        string sJson = JsonEncode(obPackage);

        try {
            if (GameSystemManagerConfig.OBUrl_1 != "") {
                HttpContent content = new StringContent(sJson, Encoding.UTF8, "application/json");
                m_httpOBClient[0].PostAsync(GameSystemManagerConfig.OBUrl_1 + _path, content)
                    .ContinueWith(m_OBPostFunc[requestType], new System.Threading.CancellationTokenSource(5000).Token);
            }
            if (GameSystemManagerConfig.OBUrl_2 != "") {
                HttpContent content2 = new StringContent(sJson, Encoding.UTF8, "application/json");
                m_httpOBClient[1].PostAsync(GameSystemManagerConfig.OBUrl_2 + _path, content2)
                    .ContinueWith(m_OBPostFunc[requestType], new System.Threading.CancellationTokenSource(5000).Token);
            }
            if (GameSystemManagerConfig.OBUrl_3 != "") {
                HttpContent content3 = new StringContent(sJson, Encoding.UTF8, "application/json");
                m_httpOBClient[2].PostAsync(GameSystemManagerConfig.OBUrl_3 + _path, content3)
                    .ContinueWith(m_OBPostFunc[requestType], new System.Threading.CancellationTokenSource(5000).Token);
            }

        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }
    /// <summary>
    /// Follows the same pattern as the other response callbacks, but logs the failure message and
    /// stack trace.
    /// </summary>
    void OnOBHttpResponseMessage(Task<HttpResponseMessage> task) {
        try {
            HttpResponseMessage httpResult = task.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnOBHttpResponseString);
        } catch (Exception e) {  
            //请求失败 OB
            Shell.LogError_Game(LogType.Log_GameProc, 0, "{0},{1}", e.Message, e.StackTrace);
        }
    }
    //SYS
    void OnOBHttpResponseString(Task<string> taskContent) {
        try {
            string content = taskContent.Result;
            //请求成功 OB
            Shell.LogError_Game(LogType.Log_GameProc, 0, "{0}", content);
        } catch (Exception e) {
            Utility.PrintException(e);
        }

    }

    /// <summary>
    /// The continuation token here allows 10000 ms, while the client's own request timeout is 5
    /// seconds.
    /// </summary>
    void PostGameSys(IMessage obPackage, string _path, int requestType) {
        string sJson = JsonEncode(obPackage);
        HttpContent hc = new StringContent(sJson, Encoding.UTF8, "application/json");

        m_httpGameSysClient.PostAsync(_path, hc)
             .ContinueWith(m_GSPostFunc[requestType], new System.Threading.CancellationTokenSource(10000).Token);
    }

    void GetGameSys(String _path, int requestType) {

        m_httpGameSysClient.GetAsync(_path)
                 .ContinueWith(m_GSGetFunc[requestType], new System.Threading.CancellationTokenSource(10000).Token);
    }

    void OnGMHttpResponseMessage(Task<HttpResponseMessage> task) {
        try {
            HttpResponseMessage httpResult = task.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGMHttpResponseString);
        } catch (Exception e) {
            //请求失败
            Utility.PrintException(e);
        }
    }
    /// <summary>
    /// Reading Result only brings a failed body read into the catch; the text itself is not used.
    /// </summary>
    void OnGMHttpResponseString(Task<string> taskContent) {
        try {
            string content = taskContent.Result;
        } catch (Exception e) {
            Shell.LogErrorOnConsole("{0},{1}", e.Message, e.StackTrace);
        }
    }

    /// <summary>
    /// Any transport or HTTP status failure on the result upload falls back to a bare result notice
    /// with value 0.
    /// </summary>
    void OnResultResponse(Task<HttpResponseMessage> res) {
        try {
            HttpResponseMessage httpResult = res.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnResultResponseString);
        } catch (Exception e) {
            Utility.PrintException(e);

            //退化成只通知比赛结果
            SendGameResultToGameSys((byte)0);

        }
    }

    void OnResultDataResponse(Task<HttpResponseMessage> res) {
        try {
            HttpResponseMessage httpResult = res.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnResultDataResponseString);
        } catch (Exception e) {

            Shell.LogError_Game(LogType.Log_GameProc, 0, "{0},{1}", e.Message, e.StackTrace);
            Shell.LogError_Game(LogType.Log_GameProc, 0, "发送结算统计数据异常");
        }
    }

    /// <summary>
    /// Status 0 means the upload was accepted. Any other status, or a parse failure, triggers the
    /// fallback notice.
    /// </summary>
    void OnResultResponseString(Task<string> obj) {
        try {
            string content = obj.Result;

            OB.GameResultResponse pack = m_jsonParser.Parse<OB.GameResultResponse>(content);
            if (pack.Status == 0) {
                //比赛结果上传成功
                Shell.LogSuc_Game(LogType.Log_GameProc, 0, "比赛结果上传赛事系统成功");
            } else {
                //比赛结果上传失败,退化成只通知比赛结果
                Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛结果上传赛事失败");
                SendGameResultToGameSys((byte)0);
            }
        } catch (Exception e) {
            Utility.PrintException(e);

            //退化成只通知比赛结果
            SendGameResultToGameSys((byte)0);
        }
    }

    /// <summary>
    /// Unlike OnResultResponseString, a parse failure here is only printed, and only a non-zero
    /// status triggers the fallback notice.
    /// </summary>
    void OnResultDataResponseString(Task<string> obj) {
        try {
            string content = obj.Result;
        OB.GameResultResponse pack = m_jsonParser.Parse<OB.GameResultResponse>(content);
            if (pack.Status == 0) {
                //比赛结果上传成功
                Shell.LogSuc_Game(LogType.Log_GameProc, 0, "比赛统计数据上传赛事系统成功");
                
            } else {
                //比赛结果上传失败,退化成只通知比赛结果
                Shell.LogError_Game(LogType.Log_GameProc, 0, "比赛统计数据上传赛事失败");
                SendGameResultToGameSys((byte)0);

                
            }
        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }

    /// <summary>
    /// On failure a ScheduleEvent with success false and null data is posted, as in every failure
    /// branch of the string handler below, so listeners hear back from each failed path.
    /// </summary>
    void OnGetScheduleResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGetScheduleResponseString);            
        } catch (Exception e) {
            ScheduleEvent scheMgr = new ScheduleEvent();
            scheMgr.success = false;
            scheMgr.scheduleData = null;
            PostEvent(EventDef.ScheduleEvent, scheMgr);
        }
    }
    void OnGetScheduleResponseString(Task<string> obj) {
        try {
            string content = obj.Result;
        // Status 0 carries the parsed response out as scheduleData; any other status is reported
        // as a failure with null data.
        OB.GameScheduleResponse pack = m_jsonParser.Parse<OB.GameScheduleResponse>(content);
            if (pack.Status == 0) {
                ScheduleEvent scheMgr = new ScheduleEvent();
                scheMgr.success = true;
                scheMgr.scheduleData = pack;
                PostEvent(EventDef.ScheduleEvent, scheMgr);
            } else {
                ScheduleEvent scheMgr = new ScheduleEvent();
                scheMgr.success = false;
                scheMgr.scheduleData = null;
                PostEvent(EventDef.ScheduleEvent, scheMgr);
            }
        } catch (Exception e) {
            ScheduleEvent scheMgr = new ScheduleEvent();
            scheMgr.success = false;
            scheMgr.scheduleData = null;
            PostEvent(EventDef.ScheduleEvent, scheMgr);
        }
    }
    void OnGetDivisionsResponse(Task<HttpResponseMessage> obj) {
        try {
            HttpResponseMessage httpResult = obj.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnGetDivisionsResponseString);
        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }
    /// <summary>
    /// The divisions body is read but not used.
    /// </summary>
    void OnGetDivisionsResponseString(Task<string> obj) {
        try {
            string content = obj.Result;
        } catch (Exception e) {
            Utility.PrintException(e);

        }
    }

    /// <summary>
    /// A failed login is reported to listeners as a failed ScheduleEvent and logged.
    /// </summary>
    void OnLoginResponse(Task<HttpResponseMessage> res) {
        try {
            HttpResponseMessage httpResult = res.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnLoginResponseString);
        } catch (Exception e) {
            ScheduleEvent scheMgr = new ScheduleEvent();
            scheMgr.success = false;
            scheMgr.scheduleData = null;
            PostEvent(EventDef.ScheduleEvent, scheMgr);

            Shell.LogError_Game(LogType.Log_GameProc, 0, "登录赛事系统异常");
        }
    }
    void OnLoginResponseString(Task<string> obj) {
        try {
            string content = obj.Result;
        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }

    void OnGameSystemPostEvent(GameSystemPostEvent ev) {
		Shell.LogWarning_Debug(LogType.Log_GameProc, 0, "收到赛事登录事件");
		// An empty GSUrl drops the request without any reply event; otherwise ev.url is appended
		// to GSUrl as a path.
		if (GameSystemManagerConfig.GSUrl == "") {
			return;
		}
        IMessage eventpack = (IMessage)ev.eventData;
        PostGameSys(eventpack, GameSystemManagerConfig.GSUrl + ev.url, ev.requestType);
    }

    void OnGameSystemGetEvent(GameSystemGetEvent ev) {
		if (GameSystemManagerConfig.GSUrl == "") {
			return;
		}
        GetGameSys(GameSystemManagerConfig.GSUrl + ev.url, ev.requestType);
    }

    /// <summary>
    /// Sends the result byte as a proto addressed to UserID.ServerUI; the fallbacks above all pass
    /// 0.
    /// </summary>
    public void SendGameResultToGameSys(byte result) {
        //发送比赛结果
        GameResultUploadToGameSys gGame = new GameResultUploadToGameSys();
        gGame.result = result;
        PostProto(ProtoDef.GameSysUploadResultNotify, gGame, UserID.ServerUI);
    }

    public static string JsonEncode(IMessage obPackage) {

        string sJson = m_jsonFormatter.Format(obPackage);

        return sJson;
    }

    /// <summary>
    /// Posts a fixed plain-text body to a fixed address, and the reply is handled by
    /// OnTestResponse.
    /// </summary>
    void TestToZJFServer(HttpClient client) {
        HttpContent Content = new StringContent("sample.user");
        client.PostAsync("http://203.0.113.10:3005", Content).ContinueWith(OnTestResponse);
    }

    void OnTestResponse(Task<HttpResponseMessage> task) {
        try {
            HttpResponseMessage httpResult = task.Result;
            httpResult.EnsureSuccessStatusCode();
            httpResult.Content.ReadAsStringAsync().ContinueWith(OnTestResponseString);
        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }
    /// <summary>
    /// These success lines are logged as soon as the body is read, whatever it contains.
    /// </summary>
    void OnTestResponseString(Task<string> taskContent) {
        try {
            string res = taskContent.Result;
            Shell.LogSuc_Debug(LogType.Log_GameProc, 0, "========================测试开始， 测试成功==========================");
            Shell.LogSuc_Debug(LogType.Log_GameProc, 0, "{0}", "本次测试成功");
            Shell.LogSuc_Debug(LogType.Log_GameProc, 0, "========================测试结束， 测试OK============================");
        } catch (Exception e) {
            Utility.PrintException(e);
        }
    }
}

public partial class OBPackage {
    public string product_version;
    public string product_id;
    public string token;
    public string device;
    public string signature;
}

/// <summary>
/// Request ids for the game system. Login, Result, Result_Data, Schedule and Divisions are used as
/// keys in the callback tables. RequestType_Count is one past the highest id, 10.
/// </summary>
public class tagGSRequestType {

    public const int Type_Query_Data  = 0;
    public const int Type_Query_Divisions = 1;
    public const int Type_Query_Login = 2;
    public const int Type_Query_Schedule = 3;
    public const int Type_Query_Report = 4;
    public const int Type_Query_Result = 5;
    public const int Type_Query_Weapon = 6;
    public const int Type_Query_CountDown = 7;
    public const int Type_HPLiveBroadcast_Report = 8;
    public const int Type_Schedule_Report = 9;
    //只上传统计数据 不带比赛结果
    public const int Type_Query_Result_Data = 10;
    public const int RequestType_Count = 11;
} 

/// <summary>
/// Request ids for the OB targets; each of 0 to 4 has a callback registered in m_OBPostFunc.
/// </summary>
public class tagOBRequestType {
    public const int DataSysnc = 0;
    public const int Schedule = 1;
    public const int GameResult = 2;
    public const int OBRequestEvent = 3;
    public const int GameResultNotify = 4;
} 
/// <summary>
/// Carries the three OB clients and the game-system client into the preheat task.
/// </summary>
public class HttpEntity {
    public HttpClient _obclient1;
    public HttpClient _obclient2;
    public HttpClient _obclient3;
    public HttpClient _gmClient;
}
