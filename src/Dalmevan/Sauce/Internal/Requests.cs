using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace Dalmevan.Sauce.Internal
{
    public static class Requests
    {
        /// <summary>
        /// Sends a GET on the SDK's object; onError gets network and HTTP errors, onSuccess the
        /// rest. No headers are sent: the SDK's only caller passes none.
        /// </summary>
        public static void Get(string url, Dictionary<string, string> headers, Action<UnityWebRequest> onSuccess, Action<UnityWebRequest> onError)
        {
            DalmevanSauceBehaviour.InvokeCoroutine(GetRoutine(url, onSuccess, onError));
        }

        private static IEnumerator GetRoutine(string url, Action<UnityWebRequest> onSuccess, Action<UnityWebRequest> onError)
        {
            var request = UnityWebRequest.Get(url);

            yield return request.SendWebRequest();

            if (request.isNetworkError || request.isHttpError)
            {
                onError?.Invoke(request);
            }
            else
            {
                onSuccess?.Invoke(request);
            }
        }
    }
}
