/*
 * Lists send-result codes: zero means success, and 100 to 102 name network, response and server
 * failures.
 */
using UnityEngine;
using Kayac.Lobi.SDK;

namespace Kayac.Lobi.SDK
{
    public enum APIStatusCode
    {
        Success = 0,    // 送信に成功
        NetworkError = 100,    // 通信エラーが起こったため送信に失敗
        ResponseError = 101,    // 受信データが不正なため送信に失敗
        FatalError = 102,    // サーバーエラーが起こったため送信に失敗
    }
}
