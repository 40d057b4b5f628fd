using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // Keeps subscriptions alive, owned by a component: they are disposed once their owner is destroyed.
    public static class SafeDisposableHandle
    {
        public static readonly List<(UnityEngine.Object Owner, IDisposable Handle)> _handles = new();

        public static IDisposable Add(IDisposable handle, UnityEngine.Object owner = null)
        {
            foreach (var (o, h) in _handles.ToArray())
                if (!ReferenceEquals(o, null) && o == null) { h.Dispose(); _handles.Remove((o, h)); }
            _handles.Add((owner, handle));
            return handle;
        }

        public static IDisposable AddTo(this IDisposable handle, UnityEngine.Component owner) => Add(handle, owner);
    }
}
