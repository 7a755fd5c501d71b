using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sydelio.Common;
using Sydelio.SwordMan.UI;

namespace Sydelio.Common
{
    public static class EventDispatcher
    {
        public static void AddListener(EventKey key, Action callback) { }
        public static void AddListener(EventKey key, Action<object> callback) { }
        public static void RemoveListener(EventKey key, Action callback) { }
        public static void RemoveListener(EventKey key, Action<object> callback) { }
        public static void Dispatch(EventKey key, object param = null) { }
        public static void AddListener(EventID id, Action callback) { }
        public static void AddListener(EventID id, Action<object> callback) { }
        public static void RemoveListener(EventID id, Action callback) { }
        public static void RemoveListener(EventID id, Action<object> callback) { }
        public static void Dispatch(EventID id, object param = null) { }
        public static void AddListener(int id, Action callback) { }
        public static void AddListener(int id, Action<object> callback) { }
        public static void AddListener<T>(int id, Action<T> callback) { }
        public static void RemoveListener(int id, Action callback) { }
        public static void RemoveListener(int id, Action<object> callback) { }
        public static void RemoveListener<T>(int id, Action<T> callback) { }
        public static void Dispatch(int id, object param = null) { }
        public static void AddListener(string name, Action callback) { }
        public static void RemoveListener(string name, Action callback) { }
        public static void Dispatch(string name, object param, bool flag) { }
    }
}
