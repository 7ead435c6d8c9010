/*
 * Loads the numbered .ogg files 1 to 45 into an Android native audio pool of size 6 and keeps each
 * returned sound id in paths under its file number. Each load callback invokes the slider action,
 * and the callback for id 44 also invokes the load action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Helpers
{
    public static class SamplePooling
    {
        public static Dictionary<int, int> paths = new Dictionary<int, int>();
        private static Action _load;
        private static Action _slider;
        public static void Pool(Action load, Action slider)
        {
            AndroidNativeAudio.makePool(6);
            _load = load;
            _slider = slider;
            for (int i = 1; i <= 45; i++)
            {
                int id = AndroidNativeAudio.load($"Android Native Audio/{i}.ogg", false, Callback);
                // Add throws on a repeated key, so a second Pool call fails here while paths still
                // holds keys 1 to 45.
                paths.Add(i, id);
            }
        }
        public static void Callback(int id)
        {
            _slider.Invoke();
            Debug.Log("AAAA"+id);
            if (id == 44)
            {
                _load.Invoke();
            }
        }
    }
}
