/*
 * Sends JSON by synchronous HTTP POST. post targets a base address from the NET_URL environment
 * variable plus an endpoint code, and gamePush targets a separate push address. Both block the
 * calling thread until the response arrives, and both share the static request, stream and
 * response fields, which they close in finally. GetMD5 produces a lower-case hex digest.
 * Post2actionVideo uses it to sign a video report that combines the saved user, the platform data
 * and a fresh trace id.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.Rendering;
using System.Net;
using System.IO;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using SimpleJson;

public class NetMgr : MonoBehaviour
{
    public static NetMgr ins;

    static string NET_URL = Environment.GetEnvironmentVariable("NET_URL") ?? "http://game-proxy.example:81/api/game/";
    /// <summary>
    /// Signing key appended as the key parameter of the signature string in Post2actionVideo.
    /// </summary>
    private static string netKey = "YOUR_NET_KEY";
    public static string NetKey
    {
        get
        {
            return netKey;
        }
    }

    /// <summary>
    /// Shared by post and gamePush and closed in their finally blocks.
    /// </summary>
    static HttpWebRequest request;
    static Stream reqstream;
    static HttpWebResponse response;
    static Stream streamReceive;
    public static void post(string code, string args, CallBack<string> cb, CallBack cbFail = null)
    {
        // The code is appended directly, with no separator added.
        string productUrl = NET_URL + code;
        try
        {
            byte[] data = Encoding.UTF8.GetBytes(args);
            request = WebRequest.Create(productUrl) as HttpWebRequest;
            request.Method = "post";
            request.ContentType = "application/json";
            request.KeepAlive = true;
            // ContentLength must match the UTF-8 byte count, not the string length, because
            // multi-byte characters take more than one byte.
            request.ContentLength = data.Length;

            reqstream = request.GetRequestStream();
            reqstream.Write(data, 0, data.Length);
            reqstream.Close();

            request.Timeout = 90000;
            request.Headers.Set("paramaters", "no-cache");
            // GetResponse blocks until the server answers; the whole body is read as UTF-8 and
            // handed to cb on the same thread.
            response = request.GetResponse() as HttpWebResponse;
            streamReceive = response.GetResponseStream();
            Encoding encoding = Encoding.UTF8;
            StreamReader streamReader = new StreamReader(streamReceive, encoding);
            string str1 = streamReader.ReadToEnd();
            streamReceive.Close();
            streamReader.Dispose();
            cb(str1);
        }
        catch (WebException ex)
        {
            response = ex.Response as HttpWebResponse;
            if (cbFail != null)
            {
                cbFail();
            }
        }
        finally
        {
            //关闭连接和流
            if (reqstream != null)
            {
                reqstream.Close();
            }
            if (streamReceive != null)
            {
                streamReceive.Close();
            }
            if (response != null)
            {
                response.Close();
            }
            if (request != null)
            {
                // Abort runs on every path, after the streams and the response are closed.
                request.Abort();
            }
        }
    }


    public static void gamePush(CallBack<string> cb)
    {
        // Posts the game id and screct from braleTecCommonData and passes the raw response body to
        // cb.
        string productUrl = Environment.GetEnvironmentVariable("PUSH_URL") ?? "https://push.example/server/public/push/data";
        var jsonObject = new JsonObject() { 
            { "game", braleTecCommonData.gameId  },
            { "screct", braleTecCommonData.screct  }
        };
        string str = jsonObject.ToString();
        try
        {
            byte[] data = Encoding.UTF8.GetBytes(str);
            request = WebRequest.Create(productUrl) as HttpWebRequest;
            request.Method = "post";
            request.ContentType = "application/json";
            request.KeepAlive = true;
            request.ContentLength = data.Length;
            
            reqstream = request.GetRequestStream();
            reqstream.Write(data, 0, data.Length);
            reqstream.Close();
            
            request.Timeout = 90000;
            request.Headers.Set("paramaters", "no-cache");
            response = request.GetResponse() as HttpWebResponse;
            streamReceive = response.GetResponseStream();
            Encoding encoding = Encoding.UTF8;
            StreamReader streamReader = new StreamReader(streamReceive, encoding);
            string str1 = streamReader.ReadToEnd();
            streamReceive.Close();
            streamReader.Dispose();
            cb(str1);
        }
        catch (WebException ex)
        {
            // On failure any error body is read and discarded, and cb is never called, so callers
            // get no signal.
            if (ex.Response != null)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    reader.ReadToEnd();
                }
            }
        }
        finally
        {
            //关闭连接和流
            if (reqstream != null)
            {
                reqstream.Close();
            }
            if (streamReceive != null)
            {
                streamReceive.Close();
            }
            if (response != null)
            {
                response.Close();
            }
            if (request != null)
            {
                request.Abort();
            }
        }
    }

    /// <summary>
    /// Each byte becomes two lower-case hex digits, so a 16-byte digest always yields 32
    /// characters; for example byte 0x0a becomes "0a".
    /// </summary>
    public static  string GetMD5(string msg)
    {

        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] data = System.Text.Encoding.UTF8.GetBytes(msg);
        byte[] result = md5.ComputeHash(data,0, data.Length);
        md5.Clear();
        string res = "";
        for(int i = 0; i < result.Length; i++)
        {
            res += Convert.ToString(result[i], 16).PadLeft(2, '0');
        }
        res = res.PadLeft(32, '0');

        return res;
    }

    public static void Post2actionVideo(int type)
    {
        var jsonObject = new JsonObject();
        jsonObject.Add ("openid" , braleTecData.myUserInfo().openid);
        jsonObject.Add ("game" , braleTecCommonData.myPlatformData.game);
        // Channel is fixed here and is not part of the signed string.
        jsonObject.Add ("channel" , "tt");
        jsonObject.Add ("os" , braleTecCommonData.myPlatformData.os);
        jsonObject.Add ("types" , type);
        // A new GUID on every call gives each report its own traceid.
        jsonObject.Add ("traceid" , System.Guid.NewGuid ().ToString());

        // The signed string joins game, openid, os, types, traceid and key as name=value pairs
        // with & in this fixed order before MD5 hashing; changing the order or any value changes
        // the sign.
        string sign = GetMD5 ("game=" + jsonObject.GetString ("game") + "&openid=" + jsonObject.GetString ("openid") + "&os=" + jsonObject.GetInt ("os") + "&types=" + jsonObject.GetInt ("types") + "&traceid=" + jsonObject.GetString ("traceid") + "&key=" + NetKey);
        jsonObject.Add ("sign" , sign);

        // The response is ignored and no failure callback is passed, so a failed report is dropped
        // silently; the call blocks like any post.
        NetMgr.post("userVideo", jsonObject.ToString(),
                    (string res) =>
                    {
                    }
        );
    }
}
