/*
 * Starts a WWW request (a POST when a form is given, a GET otherwise) and holds the caller until
 * the request reports done, so DownloadSync returns a finished WWW without needing a coroutine.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Scripts.Comm
{
    public static class VirtualCCResLoader
    {
        /// <summary>
        /// Wait for load complete.
        /// </summary>
        public static WWW DownloadSync(string path, WWWForm form = null)
        {
            WWW result;
            if (form != null)
            {
                result = new WWW(path, form);
            }
            else
            {
                result = new WWW(path);
            }
            YieldToStop(result);
            return result;
        }

        /// <summary>
        /// Yield to the download stop.
        /// </summary>
        /// <param name="www">WWW object with path.</param>
        private static void YieldToStop(WWW www)
        {
            var routine = DownloadEnumerator(www);
            while (routine.MoveNext())
            {

            }
        }

        private static IEnumerator DownloadEnumerator(WWW www)
        {
            // Spins without yielding until isDone turns true; the single yield after it ends the
            // loop in YieldToStop.
            while (!www.isDone)
            {
            }
            yield return www;
        }
    }
}
