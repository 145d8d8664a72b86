using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts
{
    public static class DataLoader
    {
        /// <summary>
        /// Fetches the image at url and hands on its texture; onError is called when the fetch fails
        /// or the data is no image.
        /// </summary>
        public static IEnumerator LoadAndSetTexture(string url, Action<Texture2D> onTexture, Action onError)
        {
            var www = new WWW(url);
            yield return www;
            var texture = new Texture2D(2, 2);
            if (www.error == null && texture.LoadImage(www.bytes))
                onTexture(texture);
            else
                onError();
        }
    }
}
